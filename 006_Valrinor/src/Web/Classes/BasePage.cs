using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Valrinor.Web.Classes
{
    public class BasePage : System.Web.UI.Page
    {
        /// <summary>
        /// The picture drawn at en x boy, as PNG. Data that is not a picture comes back as it is.
        /// </summary>
        public byte[] ResimBoyutlandir(byte[] veri, int en, int boy)
        {
            try
            {
                using (MemoryStream giris = new MemoryStream(veri))
                using (Image resim = Image.FromStream(giris))
                using (Bitmap yeni = new Bitmap(en, boy))
                using (MemoryStream cikis = new MemoryStream())
                {
                    using (Graphics g = Graphics.FromImage(yeni))
                    {
                        g.DrawImage(resim, 0, 0, en, boy);
                    }
                    yeni.Save(cikis, ImageFormat.Png);
                    return cikis.ToArray();
                }
            }
            catch (ArgumentException)
            {
                return veri;
            }
        }

        /// <summary>
        /// A data url for the bytes, e.g. ("*", "image") gives "data:image/*;base64,…".
        /// </summary>
        public string ByteToImageSrc(byte[] veri, string uzanti, string tur)
        {
            return "data:" + tur + "/" + uzanti + ";base64," + Convert.ToBase64String(veri ?? new byte[0]);
        }
    }
}
