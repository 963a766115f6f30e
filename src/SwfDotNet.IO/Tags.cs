/*
 * Each tag keeps its body in its own BitWriter, mostly filled in its constructor. Write lets a
 * subclass rebuild the body, aligns it and emits the record header ahead of it. DefineShapeTag
 * rebuilds its body from its public fields, clearing it first so that a repeated Write doesn't
 * append twice.
 */
using System.Drawing;
using System.Drawing.Imaging;
using SwfDotNet.IO.Tags.Types;

namespace SwfDotNet.IO.Tags
{
	/// <summary>A tag: its code, and its body, written as it is made.</summary>
	public class BaseTag
	{
		private int code;
		protected BitWriter Body = new BitWriter();

		protected BaseTag(int code)
		{
			this.code = code;
		}

		protected virtual void WriteBody()
		{
		}

		public void Write(BitWriter w)
		{
			WriteBody();
			Body.Align();
			// The short header, used when the body is under 63 bytes, is UI16 code << 6 | length,
			// so code 9 with 3 bytes is 0x0243. A length of 63 marks the long form, so it can't be
			// a short length.
			if (Body.Length < 63)
				w.WriteUI(code << 6 | (int)Body.Length, 2);
			else
			{
				w.WriteUI(code << 6 | 0x3F, 2);
				w.WriteUI((int)Body.Length, 4);
			}
			Body.WriteTo(w);
		}
	}

	public class EndTag : BaseTag
	{
		public EndTag() : base(0)
		{
		}
	}

	public class ShowFrameTag : BaseTag
	{
		public ShowFrameTag() : base(1)
		{
		}
	}

	public class SetBackgroundColorTag : BaseTag
	{
		public SetBackgroundColorTag(byte r, byte g, byte b) : base(9)
		{
			Body.Write(new byte[] { r, g, b }, 0, 3);
		}
	}

	public class DefineBitsJpeg2Tag : BaseTag
	{
		private DefineBitsJpeg2Tag() : base(21)
		{
		}

		public static DefineBitsJpeg2Tag FromImage(ushort id, Image image)
		{
			DefineBitsJpeg2Tag tag = new DefineBitsJpeg2Tag();
			tag.Body.WriteUI(id, 2);
			// The JPEG data follows the two-byte id directly in the body.
			image.Save(tag.Body, ImageFormat.Jpeg);
			return tag;
		}
	}

	public class DefineShapeTag : BaseTag
	{
		public ushort CharacterId;
		public Rect Rect;
		public ShapeWithStyle ShapeWithStyle;

		public DefineShapeTag() : base(2)
		{
		}

		protected override void WriteBody()
		{
			Body.SetLength(0);
			Body.WriteUI(CharacterId, 2);
			Rect.WriteTo(Body);
			ShapeWithStyle.WriteTo(Body);
		}
	}

	/// <summary>Places a character at a depth, or with move moves the one already there.</summary>
	public class PlaceObject2Tag : BaseTag
	{
		public PlaceObject2Tag(ushort characterId, ushort depth, int x, int y) : this(characterId, depth, x, y, false)
		{
		}

		public PlaceObject2Tag(ushort characterId, ushort depth, int x, int y, bool move) : base(26)
		{
			Body.WriteUI(move ? 0x05 : 0x06, 1); // HasMatrix, and Move or HasCharacter
			Body.WriteUI(depth, 2);
			// A move omits the character id and changes the character already at that depth.
			if (!move)
				Body.WriteUI(characterId, 2);
			new Matrix(x, y, 1, 1).WriteTo(Body);
		}
	}
}
