/*
 * Runs the entry point of the assembly holding Swf in a fresh temporary directory beside a blank
 * 40×30 JPEG. It then parses the SWF that is written into one string: signature, version, length
 * check, frame count, stage rectangle, and each tag code, with L for a long header. For each
 * PlaceObject2 the string also holds its flags, character id, scale and rotate bits, and
 * translation.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using SwfDotNet.IO;
using Xunit;

public class SwfTest
{
	// SB[n] at a bit position, which moves on
	static int Read(byte[] b, ref int bit, int n)
	{
		int v = 0;
		for (int i = 0; i < n; i++, bit++)
			v = v << 1 | b[bit >> 3] >> 7 - (bit & 7) & 1;
		// Sign-extends the n bits read, so 11111 in five bits is -1.
		return v << 32 - n >> 32 - n;
	}

	[Fact]
	public void SampleWritesTheMovingPicture()
	{
		Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		new Bitmap(40, 30).Save("img.jpg", ImageFormat.Jpeg);
		typeof(Swf).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		byte[] b = File.ReadAllBytes("test_translation.swf");
		string s = (char)b[0] + "" + (char)b[1] + (char)b[2] + b[3] + (BitConverter.ToInt32(b, 4) == b.Length) + b[18];
		int bit = 64, n = Read(b, ref bit, 5);
		for (int i = 0; i < 4; i++)
			s += " " + Read(b, ref bit, n);
		for (int p = 20; p < b.Length; p += n)
		{
			int code = b[p + 1] << 2 | b[p] >> 6;
			n = b[p] & 63;
			p += 2;
			s += "|" + code;
			if (n == 63)
			{
				n = BitConverter.ToInt32(b, p);
				p += 4;
				s += "L";
			}
			if (code == 26)
			{
				bit = p * 8 + (b[p] == 6 ? 40 : 24);
				s += " " + b[p] + " " + (b[p] == 6 ? b[p + 3] : 0) + " " + Read(b, ref bit, 2);
				int m = Read(b, ref bit, 5);
				s += " " + Read(b, ref bit, m) + " " + Read(b, ref bit, m);
			}
		}
		Assert.Equal("FWS5True4 0 4400 0 4300|9|21L|2|26 6 2 0 0 0|1|26 5 0 0 -400 -400|1|26 5 0 0 -1200 -1200|1|26 5 0 0 -2000 -2000|1|0", s);
	}
}
