/*
 * Encrypts and decrypts strings with BouncyCastle's Rijndael engine, using a 256-bit block, CBC
 * mode and PKCS7 padding. The key and IV strings are used as their UTF-8 bytes. Encrypt returns
 * Base64 text, and Decrypt expects that text back.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using UnityEngine;

/// <summary>
/// セーブデータの暗号化、復号化を行うクラス
/// Rijndael(256bitブロック)、CBC、PKCS7。暗号文はBase64
/// </summary>
public class Rijndael : MonoBehaviour
{
    const int BLOCK_SIZE = 256;//ブロックサイズ

    /// <summary>
    /// 暗号化
    /// </summary>
    public string Encrypt(string key, string iv, string plain)
    {
        byte[] result = Process(true, key, iv, Encoding.UTF8.GetBytes(plain));
        return Convert.ToBase64String(result);
    }

    /// <summary>
    /// 復号化
    /// </summary>
    public string Decrypt(string key, string iv, string cipher)
    {
        // Input that is not valid Base64 throws before any decryption happens.
        byte[] result = Process(false, key, iv, Convert.FromBase64String(cipher));
        return Encoding.UTF8.GetString(result);
    }

    static byte[] Process(bool encrypt, string key, string iv, byte[] input)
    {
        PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(
            new CbcBlockCipher(new RijndaelEngine(BLOCK_SIZE)), new Pkcs7Padding());
        // CBC needs the IV to be exactly one block, so the iv string must encode to 32 UTF-8
        // bytes, and the key's byte length must be one that Rijndael accepts.
        cipher.Init(encrypt, new ParametersWithIV(new KeyParameter(Encoding.UTF8.GetBytes(key)), Encoding.UTF8.GetBytes(iv)));
        return cipher.DoFinal(input);
    }
}
