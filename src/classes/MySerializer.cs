/*
 * Converts objects to and from DataContractSerializer XML text, and to and from a compact form
 * that is that XML as UTF-8, deflate-compressed. CompactSerialize pairs with the byte-array
 * overload of DeserializeWithDCS, which inflates and then calls the string overload, so both sides
 * must agree on the type. CleanInvalidXmlChars is a separate text helper.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;

namespace Facilities.classes
{
    public class MySerializer
    {
        public static string SerializeWithDCS(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            // The runtime type is used, so a derived object is written as its own type and must be
            // read back with a matching T.
            var serializer = new DataContractSerializer(obj.GetType());

            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, obj);

            // Decodes only the bytes written, up to Position, straight from the stream's internal
            // buffer without copying it.
            return Encoding.UTF8.GetString(stream.GetBuffer(), 0, (int)stream.Position);
        }

        public static T DeserializeWithDCS<T>(string serialized)
        {
            if (typeof(T) == null)
                throw new ArgumentNullException("type");
            if (serialized == null)
                throw new ArgumentNullException("serialized");

            var serializer = new DataContractSerializer(typeof(T));
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(serialized));
            return (T)serializer.ReadObject(stream);
        }

        public static byte[] CompactSerialize(object obj)
        {
            try
            {
                UTF8Encoding utf = new UTF8Encoding();
                byte[] objBytes = utf.GetBytes(SerializeWithDCS(obj));

                MemoryStream ms = new MemoryStream();
                ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream dout = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.DeflaterOutputStream(ms);
                dout.Write(objBytes, 0, objBytes.Length);
                // Closing flushes the final compressed block; ToArray stays valid on a closed
                // MemoryStream.
                dout.Close();

                return ms.ToArray();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static T DeserializeWithDCS<T>(byte[] compactedSerialized)
        {
            string data = "";
            int size = 0;
            // A 16 MiB read buffer; each Read fills part of it, and the loop appends those bytes
            // until Read returns 0.
            byte[] buffer = new byte[16777216];
            MemoryStream bytes = new MemoryStream();

            ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream inflater = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream(new MemoryStream(compactedSerialized));
            try
            {
                while (true)
                {
                    size = inflater.Read(buffer, 0, buffer.Length);
                    if (size > 0)
                    {
                        bytes.Write(buffer, 0, size);
                    }
                    else
                    {
                        break;
                    }
                }
                inflater.Close();
                data = Encoding.UTF8.GetString(bytes.ToArray());

                // The inflated bytes are XML text, decoded as UTF-8 to match how CompactSerialize
                // encoded them.
                return DeserializeWithDCS<T>(data);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static string CleanInvalidXmlChars(string text)
        {
            // From xml spec valid chars: 
            // #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]     
            // any Unicode character, excluding the surrogate blocks, FFFE, and FFFF.
            string re = @"[^\x09\x0A\x0D\x20-\uD7FF\uE000-\uFFFD\uD800-\uDFFF]|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]";
            
            // The pattern matches characters outside the allowed set, a high surrogate not
            // followed by a low one, and a low surrogate not preceded by a high one; each match
            // becomes one space, so valid surrogate pairs survive.
            return System.Text.RegularExpressions.Regex.Replace(text, re, " ");
        }
    }
}
