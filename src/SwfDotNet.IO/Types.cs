/*
 * Types here write their SWF bytes into themselves when constructed, so a finished Rect, Matrix or
 * fill is copied into a tag with WriteTo. Shape records instead keep their values and write into
 * the ShapeWithStyle being built, because their fill-index width depends on that shape's fill
 * count.
 */
using System.Collections;

namespace SwfDotNet.IO.Tags.Types
{
	/// <summary>A rectangle in twips. It and the types below, but the records, hold their SWF bytes.</summary>
	public class Rect : BitWriter
	{
		public Rect(int left, int top, int right, int bottom)
		{
			// RECT stores Xmin, Xmax, Ymin, Ymax with one shared width, hence this order.
			WriteSB(5, left, right, top, bottom);
			Align();
		}
	}

	/// <summary>A translation in twips and a scale as a factor.</summary>
	public class Matrix : BitWriter
	{
		public Matrix(int translateX, int translateY, double scaleX, double scaleY)
		{
			bool hasScale = scaleX != 1 || scaleY != 1;
			WriteBits(hasScale ? 1 : 0, 1);
			if (hasScale)
				WriteSB(5, (int)(scaleX * 65536), (int)(scaleY * 65536));
			WriteBits(0, 1); // no rotation
			WriteSB(5, translateX, translateY);
			Align();
		}
	}

	public enum FillStyleType
	{
		ClippedBitmapFill = 0x41
	}

	public class BitmapFill : BitWriter
	{
		public BitmapFill(FillStyleType type, ushort bitmapId, Matrix matrix)
		{
			WriteUI((int)type, 1);
			WriteUI(bitmapId, 2);
			matrix.WriteTo(this);
		}
	}

	public class FillStyleCollection : ArrayList
	{
	}

	public class LineStyleCollection : ArrayList
	{
	}

	public class ShapeRecordCollection : ArrayList
	{
	}

	public abstract class ShapeRecord
	{
		public abstract void Write(BitWriter w, int fillBits);
	}

	public class StyleChangeRecord : ShapeRecord
	{
		private int moveX, moveY;
		private ushort fillStyle;

		public StyleChangeRecord(int moveX, int moveY, ushort fillStyle)
		{
			this.moveX = moveX;
			this.moveY = moveY;
			this.fillStyle = fillStyle;
		}

		public override void Write(BitWriter w, int fillBits)
		{
			w.WriteBits(0x05, 6); // StateFillStyle1, StateMoveTo
			w.WriteSB(5, moveX, moveY);
			// Only the low fillBits bits of the index are written.
			w.WriteBits(fillStyle, fillBits);
		}
	}

	public class StraightEdgeRecord : ShapeRecord
	{
		private int deltaX, deltaY;

		public StraightEdgeRecord(int deltaX, int deltaY)
		{
			this.deltaX = deltaX;
			this.deltaY = deltaY;
		}

		public override void Write(BitWriter w, int fillBits)
		{
			// The width is at least 2 because the header holds NumBits - 2. A delta of 400 gives
			// 10 bits and the header bits 111000.
			int n = System.Math.Max(2, BitWriter.Bits(deltaX, deltaY));
			w.WriteBits(0x30 | n - 2, 6); // an edge, straight, NumBits - 2
			w.WriteBits(1, 1); // general line
			w.WriteBits(deltaX, n);
			w.WriteBits(deltaY, n);
		}
	}

	public class EndShapeRecord : ShapeRecord
	{
		public override void Write(BitWriter w, int fillBits)
		{
			w.WriteBits(0, 6);
		}
	}

	public class ShapeWithStyle : BitWriter
	{
		public ShapeWithStyle(FillStyleCollection fills, LineStyleCollection lines, ShapeRecordCollection records)
		{
			WriteUI(fills.Count, 1);
			foreach (BitmapFill fill in fills)
				fill.WriteTo(this);
			WriteUI(lines.Count, 1);
			// Gives the unsigned width of the fill count: 1 fill gives 1 bit, 3 fills give 2, and
			// none gives 0.
			int fillBits = Bits(fills.Count) - 1;
			WriteBits(fillBits << 4, 8); // NumFillBits, NumLineBits 0
			foreach (ShapeRecord record in records)
				record.Write(this, fillBits);
			// Pads the last record to a byte boundary.
			Align();
		}
	}
}
