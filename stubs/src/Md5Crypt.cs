// Stand-in for AraCrypt's Md5Crypt (outside code that no registry serves): only ComputeHash,
// the member the project calls.
using System.Security.Cryptography;
using System.Text;

namespace AraCrypt
{
	/// <summary>
	/// MD5 hashes of texts.
	/// </summary>
	public static class Md5Crypt
	{
		/// <summary>The MD5 hash of the text's UTF-8 bytes as lower-case hex; null counts as empty.</summary>
		public static string ComputeHash(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
				StringBuilder result = new StringBuilder(hash.Length * 2);
				foreach (byte b in hash)
					result.Append(b.ToString("x2"));
				return result.ToString();
			}
		}
	}
}
