/*
 * Checks byte by byte the frames that ADBFileHelper's builders return, with no socket involved: AA
 * F5, a two-byte length, the first argument plus one, the command, the payload and a one-byte
 * checksum. Names are padded with zeros or cut to 32 bytes.
 */
using System.Linq;
using System.Text;
using Xunit;

namespace SoldeRo.Tests
{
    /// <summary>
    /// The frames ADBFileHelper builds: AA F5, length, serial, command, payload, checksum.
    /// </summary>
    public class FrameTests
    {
        /// <summary>
        /// The checksum is the low byte of the sum of every byte but the last. For the OTA frame AA
        /// F5 04 00 01 32 the sum is 470, so the checksum is 470 − 256 = 214 (0xD6).
        /// </summary>
        internal static byte Checksum(byte[] frame)
        {
            return (byte)frame.Take(frame.Length - 1).Sum(b => b);
        }

        [Fact]
        public void ShownFileNameIsPaddedOrCutTo32Bytes()
        {
            byte[] shortName = ADBFileHelper.SetImageVideoOrDelete(5, 31, "a.mp4");
            // 6 header bytes, 32 for the name and 1 checksum byte make 39.
            Assert.Equal(39, shortName.Length);
            Assert.Equal(new byte[] { 0xAA, 0xF5, 35, 0, 6, 31 }, shortName.Take(6));
            Assert.Equal(Encoding.UTF8.GetBytes("a.mp4").Concat(new byte[27]), shortName.Skip(6).Take(32));
            Assert.Equal(Checksum(shortName), shortName[38]);

            string longName = new string('x', 30) + "yz.mp4";
            byte[] cut = ADBFileHelper.SetImageVideoOrDelete(5, 31, longName);
            // A 36-character name keeps only its first 32 bytes, so the .mp4 ending is lost.
            Assert.Equal(Encoding.UTF8.GetBytes(longName.Substring(0, 32)), cut.Skip(6).Take(32));
            Assert.Equal(Checksum(cut), cut[38]);
        }

        [Fact]
        public void ReadingOverDefaultBackgroundCarriesTypeValueAndUnit()
        {
            byte[] frame = ADBFileHelper.SetBackgroundImage(3, 3, 1234, "V", "media3.jpg");
            Assert.Equal(45, frame.Length);
            // The payload is type 3, value 1234 as D2 04, unit V padded to three bytes, then the
            // 32-byte name; 12 + 32 + 1 = 45 bytes.
            Assert.Equal(new byte[] { 0xAA, 0xF5, 38, 0, 4, 34, 3, 0xD2, 0x04, (byte)'V', 0, 0 }, frame.Take(12));
            // This name is expected in Encoding.Default, while the shown file name above is
            // expected in UTF-8; for ASCII names both give the same bytes.
            Assert.Equal(Encoding.Default.GetBytes("media3.jpg").Concat(new byte[22]), frame.Skip(12).Take(32));
            Assert.Equal(Checksum(frame), frame[44]);

            // A null unit gives a 45-byte array of zeros, with no header and no checksum.
            Assert.Equal(new byte[45], ADBFileHelper.SetBackgroundImage(3, 3, 1234, null, "media3.jpg"));
        }

        [Fact]
        public void SwitchAndOtaFrames()
        {
            byte[] keepShowing = ADBFileHelper.SetOpenOrClose(0, 36, 1);
            Assert.Equal(new byte[] { 0xAA, 0xF5, 4, 0, 1, 36, 1, Checksum(keepShowing) }, keepShowing);

            byte[] ota = ADBFileHelper.SetOTA();
            Assert.Equal(new byte[] { 0xAA, 0xF5, 4, 0, 1, 50, Checksum(ota) }, ota);

            byte[] version = ADBFileHelper.GetOTAVersion();
            Assert.Equal(new byte[] { 0xAA, 0xF5, 4, 0, 1, 51, Checksum(version) }, version);
        }
    }
}
