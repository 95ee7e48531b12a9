/*
 * Builds and reads the zip packages exchanged with the shop server, and encrypts an outgoing
 * package. Pack and Unpack share one layout: export files at the zip root and product files under
 * Files/ with forward slashes. Encrypt runs after Pack on the finished bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace Quaretix.InShop.DataExchange
{
	/// <summary>
	/// Balik dat pro server obchodu: zip se soubory exportu (v koreni) a soubory produktu (pod Files/);
	/// pri sifrovane vymene zasifrovany AES klicem vymeny (na zacatku IV).
	/// </summary>
	public static class ExchangePackage
	{
		public static byte[] Pack(IEnumerable<string> dataFiles, IDictionary<string, string> productFiles)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				// leaveOpen is true so the MemoryStream is still usable after the archive is
				// disposed; the archive writes its central directory on dispose, so ToArray has to
				// come after this block.
				using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
				{
					foreach (string file in dataFiles)
						zip.CreateEntryFromFile(file, Path.GetFileName(file));
					if (productFiles != null)
						foreach (KeyValuePair<string, string> file in productFiles)
							zip.CreateEntryFromFile(file.Value, "Files/" + file.Key.Replace('\\', '/'));
				}
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Rozbali balik do adresare (obsah adresare se nejdrive smaze); vraci cesty souboru.
		/// </summary>
		public static List<string> Unpack(byte[] package, string directory)
		{
			// The directory is wiped even when package is null or empty, which leaves it empty.
			if (Directory.Exists(directory))
				Directory.Delete(directory, true);
			Directory.CreateDirectory(directory);
			List<string> files = new List<string>();
			if (package == null || package.Length == 0)
				return files;
			using (ZipArchive zip = new ZipArchive(new MemoryStream(package), ZipArchiveMode.Read))
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					// Directory entries have an empty Name and are skipped.
					if (string.IsNullOrEmpty(entry.Name))
						continue;
					string target = Path.GetFullPath(Path.Combine(directory, entry.FullName));
					// An entry whose resolved path does not start with the full target path, e.g.
					// "../x.xml", is skipped.
					if (!target.StartsWith(Path.GetFullPath(directory), StringComparison.Ordinal))
						continue;
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					entry.ExtractToFile(target, true);
					files.Add(target);
				}
			return files;
		}

		public static byte[] Encrypt(byte[] data, byte[] key)
		{
			using (Aes aes = Aes.Create())
			{
				// The key must be a valid AES length (16, 24 or 32 bytes), or the setter throws.
				aes.Key = key;
				aes.GenerateIV();
				using (MemoryStream stream = new MemoryStream())
				{
					// Each call uses a fresh random IV, written unencrypted before the ciphertext
					// so the receiver can read it back.
					stream.Write(aes.IV, 0, aes.IV.Length);
					// Disposing the CryptoStream writes the final padded block, so ToArray must
					// come after it.
					using (CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
						crypto.Write(data, 0, data.Length);
					return stream.ToArray();
				}
			}
		}
	}
}
