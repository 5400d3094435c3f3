// Unity engine stand-in: a loaded image; only its size is kept, read from a PNG header (Unity shows
// an 8x8 placeholder for data it cannot read).
namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		internal static Texture2D FromImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
			{
				return new Texture2D(8, 8);
			}
			return new Texture2D(BigEndian(data, 16), BigEndian(data, 20));
		}

		static int BigEndian(byte[] data, int at)
		{
			return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
		}
	}
}
