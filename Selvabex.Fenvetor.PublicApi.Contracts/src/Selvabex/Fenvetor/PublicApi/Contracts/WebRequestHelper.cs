/*
 * Static helpers that turn contract objects into XML bytes, optionally gzip-compressed, POST them
 * with WebRequest, and read the reply back as an object, a string or a file. XmlSerialize and
 * Compress produce request bodies, while XmlDeserialize and Decompress read replies in the same
 * format. A separate pair gzips BinaryFormatter output. The only shared state is the XML writer
 * settings, built once in the static constructor. The string request makes up to three attempts
 * and returns "" if all fail; the object and file requests make two attempts, 2 seconds apart,
 * then rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.PublicApi.Contracts
{
    public static class WebRequestHelper
    {
        /// <summary>
        /// Buffer size in bytes (64 KiB), used only for the BufferedStream wrappers in the binary
        /// compress and decompress pair.
        /// </summary>
        const int BUFFER_SIZE = 65536;

        /// <summary>
        /// One settings instance is shared by every XmlSerialize call. The static constructor fills
        /// it before any member of this class runs.
        /// </summary>
        static XmlWriterSettings _WriterSettings = null;
        static WebRequestHelper()
        {            
            _WriterSettings = new XmlWriterSettings();
            _WriterSettings.Indent = false;
            _WriterSettings.NewLineHandling = NewLineHandling.None;
            // With no declaration, indentation or newline handling, the output is compact XML that
            // begins directly with the root element.
            _WriterSettings.OmitXmlDeclaration = true;
        }

        /// <summary>
        /// A serializer is built for the runtime type of obj, so a derived object is written with
        /// all of its own members. A null obj throws NullReferenceException at GetType.
        /// </summary>
        public static byte[] XmlSerialize(object obj)
        {
            using (MemoryStream ms = new MemoryStream())
            using (XmlWriter xw = XmlWriter.Create(ms, _WriterSettings))
            {
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                ser.Serialize(xw, obj);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream and delegates to the stream overload.
        /// </summary>
        public static object XmlDeserialize(Type type, byte[] bytes)
        {
            using (MemoryStream ms = new MemoryStream(bytes))
            {
                return XmlDeserialize(type, ms);
            }
        }

        /// <summary>
        /// The result must be cast by the caller to type. Malformed XML, or XML with a different
        /// root element, makes Deserialize throw InvalidOperationException.
        /// </summary>
        public static object XmlDeserialize(Type type, Stream ms)
        {
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(type);
            return ser.Deserialize(ms);
        }

        /// <summary>
        /// Posts a string body as text/xml and returns the reply decoded as UTF-8. Every exception
        /// is caught and the attempt is retried immediately, with no delay.
        /// </summary>
        public static string MakeWebRequest(string url, string data)
        {
            // Counts failed attempts. Failures with x at 0 and 1 loop again, and a third failure
            // returns "", so at most three POSTs are made.
            int x = 0;
            while (true)
            {
                try
                {
                    // ContentLength must be the byte count, not the character count. For example,
                    // "é" is 1 character but 2 UTF-8 bytes.
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);

                    WebRequest request = WebRequest.Create(url);
                    request.Method = "POST";
                    request.ContentLength = bytes.Length;
                    request.ContentType = "text/xml";

                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }

                    byte[] bResult;
                    using (WebResponse response = request.GetResponse())
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            using (MemoryStream msResult = new MemoryStream())
                            {
                                // Copies the body in 4 KiB chunks until Read returns 0, which
                                // marks the end of the response stream.
                                byte[] buf = new byte[4096];
                                int bytesRead = 0;
                                while ((bytesRead = stream.Read(buf, 0, buf.Length)) > 0)
                                {
                                    msResult.Write(buf, 0, bytesRead);
                                }
                                bResult = msResult.ToArray();
                            }
                        }
                    }

                    // The reply is decoded as UTF-8 regardless of any charset the server declares.
                    return System.Text.Encoding.UTF8.GetString(bResult);


                }
                catch
                {
                    if (x < 2)
                    {
                        x += 1;
                        continue;
                    }
                    else
                        return "";
                }
            }
        }

        /// <summary>
        /// Posts reqObj as XML and returns the reply deserialized as respType. Serialization, the
        /// network exchange and deserialization all sit inside the try, so a failure in any of them
        /// triggers the single retry, which resends the whole request.
        /// </summary>
        public static object MakeWebRequest(string url, object reqObj, Type respType)
        {
            bool tryToRetryOnce = true;
            while (true)
            {
                try
                {
                    byte[] bytes = XmlSerialize(reqObj);

                    WebRequest request = WebRequest.Create(url);
                    request.Method = "POST";
                    request.ContentLength = bytes.Length;
                    request.ContentType = "text/xml";
                    // -1 means no timeout for GetRequestStream and GetResponse, so a stalled
                    // server blocks the caller indefinitely.
                    request.Timeout = -1;

                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }

                    using (WebResponse response = request.GetResponse())
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            return XmlDeserialize(respType, stream);
                        }
                    }
                }
                catch (Exception ae)
                {
                // forcing re try
                    if (tryToRetryOnce)
                    {
                    // Clearing the flag before sleeping means the first failure waits 2000 ms and
                    // tries again, while the second failure reaches the throw.
                    tryToRetryOnce = false;

                    // adding a delay for few seconds
                        Thread.Sleep(2000);
                        continue;
                    }
                    else
                    {
                    throw ae;
                    }
                }
            }
        }

        /// <summary>
        /// Same two-attempt pattern as the XML overload. The body is gzip-compressed XML sent as
        /// application/zip, and the reply must also be gzip-compressed XML of respType.
        /// </summary>
        public static object MakeWebRequestZip(string url, object reqObj, Type respType)
        {
           bool tryToRetryOnce = true;
            while (true)
            {
                try
                {
                    byte[] bytes = Compress(reqObj);

                    WebRequest request = WebRequest.Create(url);
                    request.Timeout = -1;
                    request.Method = "POST";
                    request.ContentLength = bytes.Length;
                    request.ContentType = "application/zip";
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }

                    using (WebResponse response = request.GetResponse())
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            // Disposing the GZipStream inside Decompress also closes this response
                            // stream, before the outer using statements dispose it again.
                            return Decompress(respType, stream);
                        }
                    }
                }
                catch (Exception ae)
                {
                    // forcing re try
                    if (tryToRetryOnce)
                    {
                        tryToRetryOnce = false;

                        // adding a delay for few seconds
                        Thread.Sleep(2000);
                        continue;
                    }
                    else
                    {
                        throw ae;
                    }   
                }
            }
        }

        /// <summary>
        /// Posts a zipped request and writes the response to a file
        /// </summary>
        /// <param name="url">Target URL</param>
        /// <param name="reqObj">Request object, will be serialized and zipped</param>
        /// <param name="path">Target location on disk where the response will be written</param>
        public static void MakeWebRequestZip(string url, object reqObj, string path)
        {
           // Only one retry is allowed, following the same pattern as the other object overloads.
           bool tryToRetryOnce = true;
        while (true)
            {
                try
                {
                    byte[] bytes =Compress(reqObj);

                    WebRequest request = WebRequest.Create(url);
                    request.Timeout = -1;
                    request.Method = "POST";
                    request.ContentLength = bytes.Length;
                    request.ContentType = "application/zip";
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }

                    using (WebResponse response = request.GetResponse())
                    {
                        using (Stream stream = response.GetResponseStream())
                        {
                            // FileMode.Create replaces any existing file. A retry after a partial
                            // download therefore rewrites the file from the start.
                            using (var fs = new FileStream(path, FileMode.Create))
                            {
                                byte[] bufT = new byte[4096];
                                int bytesRead;
                                // The reply is written exactly as received; it is not decompressed
                                // or parsed.
                                while ((bytesRead = stream.Read(bufT, 0, bufT.Length)) > 0)
                                {
                                    fs.Write(bufT, 0, bytesRead);
                                }
                            }
                        }
                    }
                }
                catch (Exception ae)
                {
                    // forcing re try
                    if(tryToRetryOnce )
                    {
                        tryToRetryOnce = false;

                        // adding a delay for few seconds
                    Thread.Sleep(2000);
                        continue;
                    }
                    else
                    {
                        throw ae;
                    }
                }
            // The try block has no return, so this break is what ends the loop after a successful
            // download. Without it the request would be sent again forever.
            break;
            }
        }

        /// <summary>
        /// Serializes the object to XML with XmlSerialize, then gzips those bytes in memory.
        /// Decompress reverses both steps.
        /// </summary>
        public static byte[] Compress(object inputObject)
        {
            byte[] uncompressedBytes = XmlSerialize(inputObject);

            using (MemoryStream ms = new MemoryStream())
            {
                using (System.IO.Compression.GZipStream gzip =
                             new System.IO.Compression.GZipStream(ms,
                             System.IO.Compression.CompressionMode.Compress))
                {
                    gzip.Write(uncompressedBytes, 0, uncompressedBytes.Length);
                    // Closing the GZipStream flushes its final block and footer into ms before
                    // ToArray. Closing also closes ms, but MemoryStream.ToArray still works after
                    // close.
                    gzip.Close();
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Gzips BinaryFormatter output. Every type in the object graph must carry [Serializable],
        /// as the contract classes do, or Serialize throws.
        /// </summary>
        public static byte[] CompressBinary(object inputObject)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, inputObject);
                byte[] uncompressedBytes = ms.ToArray();
                using (MemoryStream ms2 = new MemoryStream())
                {
                    // The 64 KiB buffer batches writes into the GZipStream. Closing bs flushes
                    // that buffer and closes the gzip stream, so ms2 holds complete compressed
                    // data when ToArray is called.
                    using (BufferedStream bs =
                        new BufferedStream(
                             new GZipStream(ms2,
                             CompressionMode.Compress), BUFFER_SIZE))
                    {
                        bs.Write(uncompressedBytes, 0, uncompressedBytes.Length);
                        bs.Close();
                        return ms2.ToArray();
                    }
                }
            }
        } 

        /// <summary>
        /// Wraps the bytes in a MemoryStream and delegates to the stream overload.
        /// </summary>
        public static object Decompress(Type type, byte[] inputData)
        {
            using (MemoryStream ms = new MemoryStream(inputData))
            {
                return Decompress(type, ms);
            }
        }

        /// <summary>
        /// Decompresses while deserializing, reading the compressed stream directly with no
        /// intermediate copy. Disposing gzip also closes compressedMs.
        /// </summary>
        public static object Decompress(Type type, Stream compressedMs)
        {
            using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(compressedMs, System.IO.Compression.CompressionMode.Decompress))
            {
                return XmlDeserialize(type, gzip);
            }
        }

        public static object DecompressBinary(byte[] inputData)
        {
            using (MemoryStream ms = new MemoryStream(inputData))
            {
                return DecompressBinary(ms);
            }
        }

        /// <summary>
        /// Inflates the whole payload into memory first, then hands it to BinaryFormatter. This
        /// reverses CompressBinary.
        /// </summary>
        public static object DecompressBinary(Stream compressedMs)
        {
            using (MemoryStream resultMs = new MemoryStream())
            using (BufferedStream bs = new BufferedStream(
                    new GZipStream(compressedMs, System.IO.Compression.CompressionMode.Decompress), BUFFER_SIZE))
            {
                bs.CopyTo(resultMs);
                BinaryFormatter bf = new BinaryFormatter();
                // CopyTo leaves the stream positioned at its end. Without this rewind, Deserialize
                // would find no data and throw.
                resultMs.Position = 0;
                return bf.Deserialize(resultMs);
            }
        }
     }
}
