/*
 * Hashes a file's bytes or a string's UTF-8 bytes with SHA-256 and returns the 32-byte digest as
 * 64 lower-case hex characters.
 */
using System;
using System.IO;
using System.Text;

namespace Solterix.SimplexGate.Hash;

/// <summary>
/// SHA-256 digests as lower-case hex.
/// </summary>
public static class Sha256
{
    public static string FromFile(string path)
    {
        using var stream = File.OpenRead(path);
        using var sha = System.Security.Cryptography.SHA256.Create();
        return ToHex(sha.ComputeHash(stream));
    }

    public static string FromString(string text)
    {
        using var sha = System.Security.Cryptography.SHA256.Create();
        return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(text)));
    }

    /// <summary>
    /// BitConverter gives upper-case pairs joined by dashes, like "0A-FF"; dropping the dashes and
    /// lowering gives "0aff".
    /// </summary>
    private static string ToHex(byte[] hash) => BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
}
