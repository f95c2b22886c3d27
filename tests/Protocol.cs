/*
 * Builds the sender's request lines for the agent and sends them over loopback TCP; each line is a
 * set of fields joined by question marks, with binary fields in Base64. Package produces the
 * encrypted data file a Command3 carries, Md5 the checksum it is checked against, and
 * PasswordCipher the password form Command2 carries. Result reads the four-character result code
 * from a reply.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace Tests
{
    /// <summary>The sender's side of the agent's protocol, written the way the sender's Client writes its lines.</summary>
    static class Protocol
    {
        static string B64(byte[] bytes) => Convert.ToBase64String(bytes);
        static string Length(string text) => B64(BitConverter.GetBytes((uint)text.Length));

        public static string Command1() => B64(new byte[] { 1 });

        public static string Command2(string senderIp, string passwordCipher) =>
            string.Join("?", B64(new byte[] { 3 }), Length(senderIp), senderIp, Length(passwordCipher), passwordCipher);

        static string FileFields(byte[] data, byte[] md5) =>
            string.Join("?", B64(BitConverter.GetBytes((uint)data.Length)), B64(data), B64(md5 ?? Md5(data)));

        /// <summary>
        /// The file count is 1 or 2 depending on csv, and the name goes as plain text; each file's
        /// length, data and MD5 follow, then the sender address with its length.
        /// </summary>
        public static string Command3(string fileName, byte[] data, string senderIp, byte[] md5 = null, byte[] csv = null) =>
            string.Join("?", B64(new byte[] { 5 }), B64(BitConverter.GetBytes(csv == null ? 1u : 2u)), fileName, FileFields(data, md5)) +
            (csv == null ? "" : "?" + FileFields(csv, null)) + "?" + Length(senderIp) + "?" + senderIp;

        /// <summary>
        /// The hash is over the hex text of the bytes, not the bytes themselves: {1, 2, 3} is
        /// hashed as the UTF-8 of "01-02-03".
        /// </summary>
        public static byte[] Md5(byte[] data) =>
            new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(BitConverter.ToString(data)));

        /// <summary>The password as the agent decrypts it: AES with the shared key and IV, as hex.</summary>
        public static string PasswordCipher(string password, string key, string iv)
        {
            using (var aes = new AesCryptoServiceProvider { Key = Encoding.UTF8.GetBytes(key), IV = Encoding.UTF8.GetBytes(iv), Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
            {
                byte[] plain = Encoding.UTF8.GetBytes(password);
                // The cipher bytes are written as uppercase hex with BitConverter's dashes
                // removed.
                return BitConverter.ToString(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length)).Replace("-", "");
            }
        }

        /// <summary>A database package: the data file deflated, then AES-encrypted with the agent's key and IV.</summary>
        public static byte[] Package(byte[] data)
        {
            var output = new MemoryStream();
            // Deflate writes into the AES stream, so data is compressed first and encrypted
            // second; leaving the usings flushes both, which is why ToArray comes after them and
            // still works on the closed MemoryStream.
            using (var aes = new AesManaged { Key = Encoding.UTF8.GetBytes("<AES-KEY-16BYTE>"), IV = Encoding.UTF8.GetBytes("Synchronize Serv"), Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
            using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
            using (var deflate = new DeflateStream(crypto, CompressionMode.Compress))
            {
                deflate.Write(data, 0, data.Length);
            }
            return output.ToArray();
        }

        /// <summary>Sends the lines one by one on a new connection and returns the agent's response to the last.</summary>
        public static byte[] Send(int port, params string[] lines)
        {
            using (var client = new TcpClient())
            {
                client.ReceiveTimeout = 10000;
                client.Connect(IPAddress.Loopback, port);
                NetworkStream stream = client.GetStream();
                var response = new MemoryStream();
                foreach (string line in lines)
                {
                    byte[] request = Encoding.UTF8.GetBytes(line + "\n");
                    stream.Write(request, 0, request.Length);
                    response = new MemoryStream();
                    var buffer = new byte[256];
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        response.Write(buffer, 0, read);
                        // Reading stops once no more bytes are waiting and takes the reply as
                        // complete; when the agent closes without answering, the first read
                        // returns zero and the reply stays empty.
                        if (!stream.DataAvailable) break;
                    }
                }
                return response.ToArray();
            }
        }

        /// <summary>
        /// Skips the first three bytes of a reply and decodes the next four as the result code.
        /// </summary>
        public static string Result(byte[] response) => Encoding.UTF8.GetString(response, 3, 4);
    }
}
