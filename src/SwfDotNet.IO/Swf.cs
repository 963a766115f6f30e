/*
 * Builds an SWF movie in memory and saves it uncompressed. The writer counts ShowFrame tags,
 * writes the header with a zero length, appends every tag, then patches the length in. BitWriter
 * packs bit fields most significant bit first and integers little-endian, aligning before each
 * byte write.
 */
using System.Collections;
using System.IO;
using SwfDotNet.IO.Tags;
using SwfDotNet.IO.Tags.Types;

namespace SwfDotNet.IO
{
	public class Swf
	{
		public Rect Size;
		public byte Version;
		public ArrayList Tags = new ArrayList();
		private ushort lastId;

		public ushort GetNewDefineId()
		{
			return ++lastId;
		}
	}

	public class SwfWriter
	{
		private FileStream file;

		public SwfWriter(string path)
		{
			file = File.Create(path);
		}

		public void Write(Swf swf)
		{
			int frames = 0;
			foreach (BaseTag tag in swf.Tags)
				if (tag is ShowFrameTag)
					frames++;
			BitWriter w = new BitWriter();
			w.Write(new byte[] { (byte)'F', (byte)'W', (byte)'S', swf.Version }, 0, 4);
			w.WriteUI(0, 4);
			swf.Size.WriteTo(w);
			w.WriteUI(0x0C00, 2); // 12 frames a second
			w.WriteUI(frames, 2);
			foreach (BaseTag tag in swf.Tags)
				tag.Write(w);
			w.Position = 4;
			// Replaces the placeholder with the full size, header included; WriteTo copies the
			// whole buffer whatever the Position.
			w.WriteUI((int)w.Length, 4);
			w.WriteTo(file);
		}

		public void Close()
		{
			file.Close();
		}
	}

	/// <summary>Writes little-endian integers and bit fields, most significant bit first.</summary>
	public class BitWriter : MemoryStream
	{
		private int bits, count;

		public void WriteBits(int value, int n)
		{
			for (int i = n - 1; i >= 0; i--)
			{
				bits = bits << 1 | value >> i & 1;
				if (++count == 8)
					Align();
			}
		}

		public void Align()
		{
			// Pads with zeros on the right: the three bits 101 become 10100000.
			if (count > 0)
				WriteByte((byte)(bits << 8 - count));
			bits = count = 0;
		}

		public void WriteUI(int value, int bytes)
		{
			Align();
			for (int i = 0; i < bytes; i++)
				WriteByte((byte)(value >> 8 * i));
		}

		// The bits that hold each value and its sign
		public static int Bits(params int[] values)
		{
			// Finds the smallest n in which every value fits as a signed field: 4400 >> 12 is 1
			// but 4400 >> 13 is 0, so 4400 needs 14, and -400 needs 10.
			int n = 1;
			foreach (int v in values)
				while (v >> n - 1 != 0 && v >> n - 1 != -1)
					n++;
			return n;
		}

		// UB[lengthBits] n, then each value as SB[n]
		public void WriteSB(int lengthBits, params int[] values)
		{
			int n = Bits(values);
			WriteBits(n, lengthBits);
			foreach (int v in values)
				WriteBits(v, n);
		}
	}
}
