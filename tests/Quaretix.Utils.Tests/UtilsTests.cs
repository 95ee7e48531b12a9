/*
 * Checks the general utilities: string encryption round trips, the SQL Express edition chosen from
 * registry values, images read from resources, and host checking before a ping. The registry fact
 * points Mono's registry at a private folder beside the test assembly and empties it first, so
 * each result depends only on the values the fact writes.
 */
using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using Quaretix.Utils;
using Xunit;

namespace Quaretix.Utils.Tests
{
	public class UtilsTests
	{
		[Fact]
		public void CrypterRoundTrip()
		{
			string secret = SimpleCrypter.EncryptString("Heslo k databázi: žluťoučký kůň", "klíč");
			// The same text under another key has to give different output.
			Assert.NotEqual(secret, SimpleCrypter.EncryptString("Heslo k databázi: žluťoučký kůň", "jiný"));
			// Throws unless the output is valid Base64, which is all this line checks.
			Convert.FromBase64String(secret);
			Assert.Equal("Heslo k databázi: žluťoučký kůň", SimpleCrypter.DecryptString(secret, "klíč"));
		}

		[Fact]
		public void SqlExpressEditionFollowsWindowsVersion()
		{
			// Mono keeps HKEY_LOCAL_MACHINE in files; a private store stands for this machine's Windows version.
			string store = Path.Combine(Path.GetDirectoryName(typeof(UtilsTests).Assembly.Location), "registry");
			// Removing any earlier store leaves no Windows version, so the first check expects
			// UNSUPPORTED.
			if (Directory.Exists(store)) Directory.Delete(store, true);
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", store);

			Assert.Equal(SystemInfo.SQLExpressEdition.UNSUPPORTED, SystemInfo.SupportedSQLExpress());
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\Windows NT\\CurrentVersion"))
			{
				key.SetValue("CurrentVersion", "6.1");
				// Version 6.1 maps to E2014 and 6.3 to E2017, while 6.3 together with a ReleaseId
				// maps to E2019.
				Assert.Equal(SystemInfo.SQLExpressEdition.E2014, SystemInfo.SupportedSQLExpress());
				key.SetValue("CurrentVersion", "6.3");
				Assert.Equal(SystemInfo.SQLExpressEdition.E2017, SystemInfo.SupportedSQLExpress());
				// Windows 10 still says 6.3 but has a ReleaseId
				key.SetValue("ReleaseId", "1909");
				Assert.Equal(SystemInfo.SQLExpressEdition.E2019, SystemInfo.SupportedSQLExpress());
			}
		}

		[Fact]
		public void ImagesComeFromResourcesBesideTheType()
		{
			// The image is found by name among resources beside the calling object's type;
			// blank.bmp is 2 by 2 pixels, and an unknown name yields null.
			using (Image image = ResourceHelper.GetImage(this, "blank.bmp"))
				Assert.Equal(new Size(2, 2), image.Size);
			Assert.Null(ResourceHelper.GetImage(this, "missing.bmp"));
		}

		[Fact]
		public void PingRejectsOptionsAsHost()
		{
			int average;
			// A host that starts with a dash or contains a space is refused with false, and
			// average is left at -1.
			Assert.False(Ping.DoPing("-t", out average));
			Assert.False(Ping.DoPing("example.com -n 100", out average));
			Assert.Equal(-1, average);
		}
	}
}
