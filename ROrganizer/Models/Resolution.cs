/*
 * Immutable width and height pair fixed at construction; Formatter prints and groups it.
 */
namespace ROrganizer.Models
{
	public class Resolution
	{
		private readonly int width;
		private readonly int height;

		public Resolution(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public int Width
		{
			get { return width; }
		}

		public int Height
		{
			get { return height; }
		}
	}
}
