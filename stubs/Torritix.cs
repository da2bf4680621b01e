// Stands in for the Torritix framework and its Unified Agent, which are not available here.
// The agent loads no plugin: it cannot check their signatures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torritix.UnifiedAgent.Common;

namespace Torritix.Client.Framework.Common
{
	public static class KnownFolders
	{
		public static readonly string Logs = Path.Combine(Path.GetTempPath(), "Torritix", "Logs");
	}
}

namespace Torritix.UnifiedAgent.Common
{
	public enum PluginValidationSchema
	{
		None,
		Authenticode
	}

	public class UnifiedAgentConfig(Guid uniqueAgentGuid, Guid userProcessMutexGuid)
	{
		public readonly Guid UniqueAgentGuid = uniqueAgentGuid, UserProcessMutexGuid = userProcessMutexGuid;
		public string ProductName = "", ProductVersion = "", ServiceName = "", LogPrefixName = "", LogDirectory = "", AgentDataDirectory = "";
		public string[] PluginWildcards = [], CertificateStores = [], ValidCertificateHashes = [];
		public List<Guid> PluginsToPublish = [];
		public bool AllowUnelevatedExecution;
		public PluginValidationSchema PluginValidationSchema;
	}
}

namespace Torritix.TechHub.Common
{
	public static class PluginInformation
	{
		public static class Analytics
		{
			public static class AnalysisManager { public static readonly Guid Guid = new("5b0c9a61-2f4e-4d8a-9c1e-7a3d2b6f8e01"); }
			public static class AlertManager { public static readonly Guid Guid = new("5b0c9a61-2f4e-4d8a-9c1e-7a3d2b6f8e02"); }
			public static class DataManager { public static readonly Guid Guid = new("5b0c9a61-2f4e-4d8a-9c1e-7a3d2b6f8e03"); }
			public static class ClientRequestHandler { public static readonly Guid Guid = new("5b0c9a61-2f4e-4d8a-9c1e-7a3d2b6f8e04"); }
		}
	}
}

namespace Torritix.TechHub.Sdk.Common
{
	public static class CommonValues
	{
		public const string TorritixTrustCertificateStore = "TorritixTrust";
		public static readonly string[] ValidCertificateHashes = [];
	}
}

namespace Torritix.TechHub.Sdk.ClientCoreExtensions
{
	public static class ClientCoreExtensions
	{
		public static void RunAgent(this UnifiedAgentConfig config, bool isSubAgent)
		{
			if (!config.AllowUnelevatedExecution && !Environment.IsPrivilegedProcess)
			{
				throw new UnauthorizedAccessException($"{config.ProductName} must run elevated");
			}
			Directory.CreateDirectory(config.LogDirectory);
			var plugins = config.PluginWildcards.SelectMany(wildcard => Directory.GetFiles(AppContext.BaseDirectory, wildcard));
			File.AppendAllLines(Path.Combine(config.LogDirectory, config.LogPrefixName + ".log"),
				[$"{config.ProductName} {config.ProductVersion} started as {(isSubAgent ? "sub-agent" : "agent")} of {config.ServiceName}", .. plugins.Select(file => Path.GetFileName(file) + " not loaded")]);
		}
	}
}
