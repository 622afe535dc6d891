/*
 * Builds small Flash files in memory, runs them through Swf2Html and checks the HTML it writes.
 * That HTML includes text from the edit-text and static-text tags and the link from the GetURL
 * action. The same body is wrapped once uncompressed (FWS) and once deflated (CWS). Broken headers
 * are checked by the messages of the exceptions they raise. Convert writes each file to a
 * temporary file and passes open streams for it and for the output.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using Jallavik.ASM.AssetConfig;
using Xunit;

namespace Jallavik.ASM.Tests
{
    public class SwfTests
    {
        // Frame rectangle of zero bits, frame rate and count, then a DefineEditText with its
        // initial text, a DoAction with a GetURL, a DefineFont2 of three empty glyphs coded Y, e, s
        // with a DefineText2 of those glyphs, and the end tag.
        private static byte[] Body()
        {
            MemoryStream body = new MemoryStream();
            body.Write(new byte[] { 0, 0, 12, 1, 0 }, 0, 5);
            byte[] edit = Concat(new byte[] { 1, 0, 0, 0x80, 0 }, Ascii("v\0Hello Flash\0"));
            Tag(body, 37, edit);
            byte[] url = Ascii("http://site.example/page.html\0\0");
            // The action's length byte is taken from the URL bytes, which end with an empty target
            // string; the last zero closes the action list.
            Tag(body, 12, Concat(new byte[] { 0x83, (byte)url.Length, 0 }, url, new byte[] { 0 }));
            Tag(body, 48, new byte[] { 1, 0, 0, 0, 0, 3, 0, 8, 0, 10, 0, 12, 0, 14, 0, 0, 0, 0, 0, 0, 0, (byte)'Y', (byte)'e', (byte)'s' });
            Tag(body, 33, new byte[] { 2, 0, 0, 0, 2, 0, 0x88, 1, 0, 12, 0, 3, 0x18, 0 });
            Tag(body, 0, new byte[0]);
            return body.ToArray();
        }

        private static void Tag(MemoryStream s, int code, byte[] data)
        {
            // Short tag header: the code goes in the upper ten bits and the length in the lower
            // six, written low byte first, so data must stay under 63 bytes. For example, code 37
            // with 19 bytes gives 2387, written as 0x53 then 0x09.
            int header = (code << 6) | data.Length;
            s.WriteByte((byte)header);
            s.WriteByte((byte)(header >> 8));
            s.Write(data, 0, data.Length);
        }

        private static byte[] Ascii(string s)
        {
            return Encoding.ASCII.GetBytes(s);
        }

        private static byte[] Concat(params byte[][] parts)
        {
            MemoryStream s = new MemoryStream();
            foreach (byte[] p in parts)
            {
                s.Write(p, 0, p.Length);
            }
            return s.ToArray();
        }

        private static byte[] Header(string signature, int length)
        {
            // Signature, version 6, then the total file length in four bytes in the machine's byte
            // order. Callers pass the body length plus 8 to count the header itself.
            return Concat(Ascii(signature), new byte[] { 6 }, BitConverter.GetBytes(length));
        }

        private static string Convert(byte[] file)
        {
            string input = Path.GetTempFileName();
            string output = Path.GetTempFileName();
            File.WriteAllBytes(input, file);
            using (FileStream inStream = new FileStream(input, FileMode.Open, FileAccess.Read))
            using (FileStream outStream = new FileStream(output, FileMode.Create))
            {
                // For well-formed input GetSwfMetaData is expected to return true. For bad headers
                // it throws instead, which the refusal test relies on.
                Assert.True(new Swf2Html(inStream, outStream).GetSwfMetaData());
            }
            return File.ReadAllText(output);
        }

        [Fact]
        public void PlainFileGivesItsTextAndLink()
        {
            byte[] body = Body();
            string html = Convert(Concat(Header("FWS", body.Length + 8), body));
            Assert.Contains("Hello Flash", html);
            // The link must appear on exactly one line of the output.
            Assert.Single(html.Split('\n'), line => line.Contains("http://site.example/page.html"));
        }

        [Fact]
        public void CompressedFileIsInflated()
        {
            byte[] body = Body();
            MemoryStream packed = new MemoryStream();
            // Only the body is deflated. The header stays plain and still declares the
            // uncompressed length.
            using (DeflaterOutputStream zip = new DeflaterOutputStream(packed))
            {
                zip.Write(body, 0, body.Length);
            }
            string html = Convert(Concat(Header("CWS", body.Length + 8), packed.ToArray()));
            Assert.Contains("Hello Flash", html);
            // The text built from the glyph codes is expected to close the output.
            Assert.EndsWith("Yes", html);
            Assert.Contains("http://site.example/page.html", html);
        }

        [Fact]
        public void ShortOrForeignHeadersAreRefused()
        {
            // Three bytes are too few to hold a header, and a declared length of 4 is less than
            // the header's own 8 bytes. A GIF signature is refused as an illegal header.
            Assert.Equal("Flash file cannot be read", Assert.Throws<Exception>(() => Convert(Ascii("FWS"))).Message);
            Assert.Contains("too short", Assert.Throws<Exception>(() => Convert(Header("FWS", 4))).Message);
            Assert.Contains("Illegal Header", Assert.Throws<Exception>(() => Convert(Header("GIF", 20))).Message);
        }
    }
}
