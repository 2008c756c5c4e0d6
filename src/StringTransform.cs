/*
 * Static string helpers. IntToi64 and i64ToInt convert an integer to and from a positional base-64
 * string, using the Base64Code table and its inverse. Zip and UnZip run GZip over a string,
 * carrying one byte per char in both directions. DESEncrypt and DESDecrypt use one ASCII string as
 * both DES key and IV and pass ciphertext as uppercase hex. WeiJiaMiGuid appends a generated key
 * after '=', and WeiYiJieMiGuid splits it back off. GetCellNum stores a seed in GameData and asks
 * GameManager to build the board.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;

public class StringTransform : MonoBehaviour
{
    //64位对应表
    public static Dictionary<int, string> Base64Code = new Dictionary<int, string>()
        {
            { 0, "A" },
            { 1, "B" },
            { 2, "C" },
            { 3, "D" },
            { 4, "E" },
            { 5, "F" },
            { 6, "G" },
            { 7, "H" },
            { 8, "I" },
            { 9, "J" },
            { 10, "K" },
            { 11, "L" },
            { 12, "M" },
            { 13, "N" },
            { 14, "O" },
            { 15, "P" },
            { 16, "Q" },
            { 17, "R" },
            { 18, "S" },
            { 19, "T" },
            { 20, "U" },
            { 21, "V" },
            { 22, "W" },
            { 23, "X" },
            { 24, "Y" },
            { 25, "Z" },
            { 26, "a" },
            { 27, "b" },
            { 28, "c" },
            { 29, "d" },
            { 30, "e" },
            { 31, "f" },
            { 32, "g" },
            { 33, "h" },
            { 34, "i" },
            { 35, "j" },
            { 36, "k" },
            { 37, "l" },
            { 38, "m" },
            { 39, "n" },
            { 40, "o" },
            { 41, "p" },
            { 42, "q" },
            { 43, "r" },
            { 44, "s" },
            { 45, "t" },
            { 46, "u" },
            { 47, "v" },
            { 48, "w" },
            { 49, "x" },
            { 50, "y" },
            { 51, "z" },
            { 52, "0" },
            { 53, "1" },
            { 54, "2" },
            { 55, "3" },
            { 56, "4" },
            { 57, "5" },
            { 58, "6" },
            { 59, "7" },
            { 60, "8" },
            { 61, "9" },
            { 62, "+" },
            { 63, "-" },
        };
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// int to 64Str
    /// </summary>
    /// <param name="number"></param>
    /// <returns></returns>
    public static string IntToi64(Int64 number)
    {
        string returnStr = string.Empty;
        // Values below 1, zero included, skip the loop and return an empty string.
        while (number >= 1)    // 进制求余法，求出的余数是64以内的数
        {
            // number - (number/64)*64 is the remainder, and each digit is prepended, so the most
            // significant digit ends up first. For example, 100 gives remainder 36 and then 1, so
            // the result is the table entry for 1 followed by the entry for 36.
            int mod = Convert.ToInt16(number - (number / 64) * 64);
            returnStr = Base64Code[mod] + returnStr;
            number = number / 64;
        }
        return returnStr;
    }

    /// <summary>
    /// 64Str to int
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static Int64 i64ToInt(string str)
    {
        Int64 returnInt = 0;
        // i counts down from Length-1, so the first character is weighted by 64^(Length-1); for
        // example, a two-character string with digits 1 and 36 gives 1*64 + 36 = 100.
        for (int i = str.Length - 1; i >= 0; i--)
        {
            // A character missing from the table throws KeyNotFoundException, and _Base64Code is
            // rebuilt on each read inside this loop.
            returnInt += _Base64Code[str[str.Length - 1 - i].ToString()] * Convert.ToInt64(Math.Pow(64, i));
        }

        return returnInt;
    }

    public static Dictionary<string, int> _Base64Code
    {
        get
        {
            // Inverts Base64Code by mapping each value back to its key, so ToDictionary throws
            // unless all 64 characters are distinct.
            return Enumerable.Range(0, Base64Code.Count()).ToDictionary(i => Base64Code[i], i => i);
        }
    }

    public static string Zip(string value)
    {
        //Transform string into byte[]  
        byte[] byteArray = new byte[value.Length];
        // Each char is cast to a single byte, so only its low 8 bits enter the stream.
        int indexBA = 0;
        foreach (char item in value.ToCharArray())
        {
            byteArray[indexBA++] = (byte)item;
        }

        //Prepare for compress  
        MemoryStream ms = new System.IO.MemoryStream();
        GZipStream sw = new GZipStream(ms, CompressionMode.Compress);

        //Compress  
        sw.Write(byteArray, 0, byteArray.Length);
        //Close, DO NOT FLUSH cause bytes will go missing...  
        sw.Close();

        //Transform byte[] zip data to string  
        byteArray = ms.ToArray();
        // Each compressed byte becomes one char with the same code, 0 to 255, which is the form
        // UnZip reads back.
        StringBuilder sB = new StringBuilder(byteArray.Length);
        foreach (byte item in byteArray)
        {
            sB.Append((char)item);
        }
        ms.Close();
        sw.Dispose();
        ms.Dispose();
        return sB.ToString();
    }

    public static string UnZip(string value)
    {
        //Transform string into byte[]  
        byte[] byteArray = new byte[value.Length];
        int indexBA = 0;
        foreach (char item in value.ToCharArray())
        {
            byteArray[indexBA++] = (byte)item;
        }

        //Prepare for decompress  
        System.IO.MemoryStream ms = new System.IO.MemoryStream(byteArray);
        System.IO.Compression.GZipStream sr = new System.IO.Compression.GZipStream(ms,
            System.IO.Compression.CompressionMode.Decompress);

        //Reset variable to collect uncompressed result  
        byteArray = new byte[byteArray.Length];

        //Decompress  
        MemoryStream outMs = new MemoryStream();
        int rByte;
        // The buffer is sized to the compressed length and reused; Read returns 0 at the end of
        // the stream, and outMs gathers every chunk whatever the decompressed size.
        while ((rByte = sr.Read(byteArray, 0, byteArray.Length)) > 0)
        {
            outMs.Write(byteArray, 0, rByte);
        }
        byteArray = outMs.ToArray();
        rByte = byteArray.Length;

        //Transform byte[] unzip data to string  
        System.Text.StringBuilder sB = new System.Text.StringBuilder(rByte);
        //Because char[] have '/0' , so only read the effective byte number
        //if using char[] , instead of "builder.Append((char)byteArray[i]);" 
        //writing "builder.Append(charArray);" would be a fatal mistake, 
        //for it would add some '/0' that is ingnore by Debug.Log() but still exists in the array
        for (int i = 0; i < rByte; i++)
        {
            sB.Append((char)byteArray[i]);
        }
        sr.Close();
        ms.Close();
        sr.Dispose();
        ms.Dispose();
        return sB.ToString();
    }

    public static string WeiJiaMiGuid(string texts)
    {
        string Guid = GenerateKey();
        // The hex ciphertext contains no '=', so the first '=' always separates it from the key.
        return (DESEncrypt(texts, Guid) + "=" + Guid);
    }

    public static string WeiYiJieMiGuid(string texts)
    {
        // The limit of 2 splits at the first '=' only and keeps any '=' inside the key; input
        // without '=' has no Texts[1] and throws.
        string[] Texts = texts.Split(new char[] { '=' }, 2);
        return DESDecrypt(Texts[0], Texts[1]);
    }

    /// <summary>
    /// 为DES加密、解密随机生成一个KEY
    /// </summary>
    /// <returns>返回一个Key</returns>
    public static string GenerateKey()
    {
        //实例化一个对称算法的DES算法
        DESCryptoServiceProvider des = (DESCryptoServiceProvider)DES.Create();
        //生成一个Key
        return System.Text.Encoding.ASCII.GetString(des.Key);
    }

    /// <summary>
    /// DES加密字符串
    /// </summary>
    /// <param name="pToEncrypt">待加密的字符串</param>
    /// <param name="sKey">加密密钥,要求为8位</param>
    /// <returns>返回16进制表示的加密字符串</returns>
    public static string DESEncrypt(string pToEncrypt, string sKey)
    {
        //数据加密标准 (DES) 加密算法是一种使用密钥加密的块算法，1977 年被美国联邦政府的国家标准局确定为联邦资料处理标准（FIPS），随后在国际上广泛流传开来。
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        // The plaintext is converted with Encoding.Default here and in DESDecrypt, so both sides
        // must use the same default encoding to get the same text back.
        byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);
        // The same ASCII bytes serve as both key and IV; DES needs exactly 8 bytes, so a key of
        // any other length makes these assignments throw.
        des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
        des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        // FlushFinalBlock writes the padded last block; without it, ms would lack the final block.
        cs.FlushFinalBlock();
        System.Text.StringBuilder ret = new System.Text.StringBuilder();
        foreach (byte b in ms.ToArray())
        {
            // Each byte becomes two uppercase hex digits, so byte 10 becomes "0A".
            ret.AppendFormat("{0:X2}", b);
        }
        return ret.ToString();
    }

    /// <summary>
    /// DES解密字符串
    /// </summary>
    /// <param name="pToDecrypt">待解密的字符串</param>
    /// <param name="sKey">解密密钥,要求为8位,和加密密钥相同</param>
    /// <returns>返回解密后的字符串</returns>
    public static string DESDecrypt(string pToDecrypt, string sKey)
    {
        //数据加密标准 (DES) 加密算法是一种使用密钥加密的块算法，1977 年被美国联邦政府的国家标准局确定为联邦资料处理标准（FIPS），随后在国际上广泛流传开来。
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        // Each pair of hex digits becomes one byte, and an odd trailing character is dropped by
        // the integer division.
        byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
        for (int x = 0; x < pToDecrypt.Length / 2; x++)
        {
            inputByteArray[x] = (byte)Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16);
        }
        des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
        des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);
        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();
        return System.Text.Encoding.Default.GetString(ms.ToArray());
    }
    public void GetCellNum(string cellNum)
    {
        Debug.Log("通过剪切板获取种子号");
        GameData.CellNum = cellNum;
        GameManager.manager.GetPlateInfo();
    }



}
