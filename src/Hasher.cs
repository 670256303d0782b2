/*
 * Produces salted MD5 digests as lowercase hex strings, using one fixed suffix for web values and
 * another for stored preferences.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

/// <summary> Generates MD5 hashes out of strings. </summary>
public static class Hasher {

    /// <summary>
    /// A single MD5 instance and encoder are created once and shared by every call.
    /// </summary>
    static MD5CryptoServiceProvider md5;
    static UTF8Encoding encoder;

    static readonly string hashPass = "pass";
    static readonly string prefsPass = "prefspass";

    static Hasher() {
        // initialize hashing algorithms
        md5 = new MD5CryptoServiceProvider();
        encoder = new UTF8Encoding();
    }

    // hashing

    public static string HashWWW(string strToHash) {
        return Hash(strToHash, hashPass);
    }

    public static string HashPrefs(string strToHash) {
        return Hash(strToHash, prefsPass);
    }
 
    public static string Hash(string strToHash, string pass) {
        // The salt is appended to the input before UTF-8 encoding, so the same input with
        // different salts gives unrelated digests.
        byte[] encrypted = md5.ComputeHash(encoder.GetBytes(strToHash + pass));
        StringBuilder hash = new StringBuilder(32);
        for (int i = 0; i < encrypted.Length; i++) {
            // Convert.ToString(byte, 16) drops leading zeros, so each byte is padded to two
            // digits. For example, 0x0A becomes "a" and then "0a".
            hash.Append(Convert.ToString(encrypted[i], 16).PadLeft(2, '0'));
        }

        // return 0 padded
        return hash.ToString().PadLeft(32, '0');
    }

    /// <summary>
    /// Verification recomputes the web-salted hash and compares it with the given string exactly,
    /// so a hash in upper case will not match.
    /// </summary>
    public static bool IsHashOf(string checkedString, string hash) {
        return HashWWW(checkedString) == hash;
    }

    public static bool IsPrefHashOf(string checkedString, string hash) {
        return HashPrefs(checkedString) == hash;
    }
}
