/*
 * Builds the settings for the analytics sub-agent and hands them to the unified agent host to run.
 * Main fills one UnifiedAgentConfig in turn: identity GUIDs, product and service names, file
 * locations, plugin file patterns, plugins to publish, and signature checks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Torritix.Client.Framework.Common;
using Torritix.TechHub.Common;
using Torritix.TechHub.Sdk.ClientCoreExtensions;
using Torritix.UnifiedAgent.Common;

namespace Torritix.TechHub.Analytics.SubAgent;

internal class Program
{
	private static readonly Guid UniqueAgentGuid = new("{3dc055d1-fb0e-4f35-8543-2afd8db9d160}");
	private static readonly Guid UserProcessMutexGuid = new("{ebb9d6b2-4a85-4b05-a566-d9e18df80ab4}");

	private const string ProductName = "DTP.Analytics.SubAgent";
	private const string ServiceName = "DTP.Analytics.Service";

	private static void Main(string[] args)
	{
		// Logs and agent data share this one folder under the known logs location.
		var agentDataDir = Path.Combine(KnownFolders.Logs, ProductName);
		var config = new UnifiedAgentConfig(UniqueAgentGuid, UserProcessMutexGuid);
		config.ProductName = ProductName;
		config.ProductVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion!;

		config.ServiceName = ServiceName;

		config.LogPrefixName = ProductName;
		config.LogDirectory = agentDataDir;

		config.AgentDataDirectory = agentDataDir;

		// Each pattern picks plugin files by name, so any analyzer or alerter plugin that matches
		// loads without listing it here.
		config.PluginWildcards = new[]
			{
			"Torritix.Client.Framework.Plugin.*dll", "Torritix.UnifiedAgent.*.dll",
			"Torritix.TechHub.Analytics.AnalysisManager.dll", "Torritix.TechHub.Analytics.AlertManager.dll", "Torritix.TechHub.Analytics.ClientRequestHandler.dll", "Torritix.TechHub.Analytics.DataManager.dll",
			"Torritix.TechHub.Plugins.*Analyzer*.dll", "Torritix.TechHub.Plugins.*Alerter*.dll"
			};

		// Only these four plugin GUIDs are listed for publishing, not every loaded plugin.
		config.PluginsToPublish = new List<Guid>
			{
			PluginInformation.Analytics.AnalysisManager.Guid,
			PluginInformation.Analytics.AlertManager.Guid,
			PluginInformation.Analytics.DataManager.Guid,
			PluginInformation.Analytics.ClientRequestHandler.Guid
			};

		config.AllowUnelevatedExecution = false;
		// Plugins are checked by Authenticode signature against the listed certificate store and
		// hashes.
		config.PluginValidationSchema = PluginValidationSchema.Authenticode;
		config.CertificateStores = new[] { Sdk.Common.CommonValues.TorritixTrustCertificateStore };
		config.ValidCertificateHashes = Sdk.Common.CommonValues.ValidCertificateHashes;

		// Runs last, so every setting above is already in place.
		config.RunAgent(true);
	}
}
