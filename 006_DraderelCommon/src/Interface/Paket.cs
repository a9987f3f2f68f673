/*
 * Carries a package's length, width, height and weight as integers, plus a picture id and
 * description.
 */
namespace Draderel.Common.Interface
{
    public class Paket
    {
        public int Length { get; set; }
        public int With { get; set; }
        public int Height { get; set; }
        public int Weight { get; set; }

        public int PictureId { get; set; }
        public string Description { get; set; }
    }
}
