using System;
using Microsoft.Win32;

namespace Quaretix.InShop.Tests
{
	/// <summary>
	/// A common documents folder of the tests' own, where the data connectors keep their documents: the machine's shell
	/// folder "Common Documents" as the connectors' deployer (050), their transformator (017) and the scheduler's tasks
	/// (105) read it from the registry (without it Mono's common application data, /usr/share). Mono keeps the machine's
	/// registry in the folder MONO_REGISTRY_PATH names, which the programs the tests start inherit; one such folder per
	/// test process, as Mono reads the variable once.
	/// </summary>
	public static class CommonDocumentsFolder
	{
		public static void Set(string registry, string folder)
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
				key.SetValue("Common Documents", folder);
		}
	}
}
