/*
 * Packs a signature's strokes into the bytes kept in the stop's points column, and reads them
 * back. The bytes must fit the 1024 that frmComm reads, and may be followed by zero padding.
 *
 * Format (all single bytes unless said otherwise):
 *   0      'S' marker
 *   1-2    width of the signature box, little-endian
 *   3-4    height of the signature box, little-endian
 *   5      number of strokes
 *   then per stroke: number of points (1-255), then x,y per point.
 * A coordinate is stored as is when the box side is at most 256, else scaled to 0-255 over the
 * side. Strokes longer than 255 points are split; points that don't fit in 1024 bytes are dropped.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;

namespace NorleRio
{
	public class SignatureData
	{
		const byte Marker = (byte)'S';
		const int HeaderSize = 6;
		const int MaxBytes = 1024;

		private ArrayList lines = new ArrayList();

		/// <summary>
		/// One Point[] per stroke, in the box's coordinates.
		/// </summary>
		public ArrayList Lines
		{
			get { return lines; }
		}

		/// <summary>
		/// Reads bytes written by GetBytes; anything after the last stroke is ignored.
		/// </summary>
		public SignatureData(byte[] bits)
		{
			if (bits == null || bits.Length < HeaderSize || bits[0] != Marker)
				throw new ArgumentException("Not signature data");

			int width = bits[1] | (bits[2] << 8);
			int height = bits[3] | (bits[4] << 8);
			int strokes = bits[5];
			int pos = HeaderSize;

			for (int s = 0; s < strokes && pos < bits.Length; s++)
			{
				int count = Math.Min(bits[pos++], (bits.Length - pos) / 2);
				Point[] pts = new Point[count];
				for (int i = 0; i < count; i++)
				{
					pts[i] = new Point(Expand(bits[pos], width), Expand(bits[pos + 1], height));
					pos += 2;
				}
				// a tap comes back as a dot, since DrawLines needs two points
				if (count == 1)
					pts = new Point[] { pts[0], pts[0] };
				if (count > 0)
					lines.Add(pts);
			}
		}

		/// <summary>
		/// The strokes (Point[] each) of a width by height box as at most 1024 bytes.
		/// </summary>
		public static byte[] GetBytes(int width, int height, ArrayList lines)
		{
			byte[] buf = new byte[MaxBytes];
			int pos = HeaderSize;
			int strokes = 0;

			foreach (Point[] pts in lines)
			{
				int done = 0;
				while (done < pts.Length && strokes < 255 && pos + 5 <= MaxBytes)
				{
					int count = Math.Min(Math.Min(pts.Length - done, 255), (MaxBytes - pos - 1) / 2);
					buf[pos++] = (byte)count;
					for (int i = done; i < done + count; i++)
					{
						buf[pos++] = Shrink(pts[i].X, width);
						buf[pos++] = Shrink(pts[i].Y, height);
					}
					strokes++;
					// a split stroke goes on from its last point
					done += count;
					if (done < pts.Length)
						done--;
				}
			}

			buf[0] = Marker;
			buf[1] = (byte)(width & 0xff);
			buf[2] = (byte)((width >> 8) & 0xff);
			buf[3] = (byte)(height & 0xff);
			buf[4] = (byte)((height >> 8) & 0xff);
			buf[5] = (byte)strokes;

			byte[] bits = new byte[pos];
			Array.Copy(buf, bits, pos);
			return bits;
		}

		/// <summary>
		/// The strokes as text: points "x,y" separated by spaces, strokes separated by ";",
		/// e.g. "10,12 11,14 13,15;40,20 41,22".
		/// </summary>
		public static string GetUPSFormat(ArrayList lines)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Point[] pts in lines)
			{
				if (sb.Length > 0)
					sb.Append(';');
				for (int i = 0; i < pts.Length; i++)
				{
					if (i > 0)
						sb.Append(' ');
					sb.Append(pts[i].X);
					sb.Append(',');
					sb.Append(pts[i].Y);
				}
			}
			return sb.ToString();
		}

		private static byte Shrink(int v, int side)
		{
			if (v < 0)
				v = 0;
			if (side > 256)
				v = (v * 255 + (side - 1) / 2) / (side - 1);
			return (byte)Math.Min(v, 255);
		}

		private static int Expand(byte b, int side)
		{
			if (side > 256)
				return (b * (side - 1) + 127) / 255;
			return b;
		}
	}
}
