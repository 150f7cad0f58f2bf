using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hashes device ids and encrypts the API traffic (AES over UTF-8 text with a shared key and IV).
/// </summary>
public static class Encryptor
{
    // Placeholders: the real key and IV are the server's and are not part of this source.
    private const string AES_KEY = "YOUR_AES_KEY_32_BYTES_PLACEHOLDR";
    private const string AES_IV  = "YOUR_AES_IV_16BY";

    public static string SHA1(string text)
    {
        byte[] hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(text));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    public static byte[] EncryptAPIRequest(string text)
    {
        using (Aes aes = create_aes())
        {
            return aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
        }
    }

    public static string DecryptAPIResponse(byte[] bytes)
    {
        using (Aes aes = create_aes())
        {
            return Encoding.UTF8.GetString(aes.DecryptCbc(bytes, aes.IV));
        }
    }

    private static Aes create_aes()
    {
        Aes aes = Aes.Create();
        aes.Key = Encoding.ASCII.GetBytes(AES_KEY);
        aes.IV = Encoding.ASCII.GetBytes(AES_IV);
        return aes;
    }
}
