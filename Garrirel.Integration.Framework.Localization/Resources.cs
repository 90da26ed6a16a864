/*
 * Loads icons and bitmaps by identifier, first from resources embedded under "<locale>.Images." in
 * this assembly and then from files in a shared Resources folder under common application data. A
 * file found on disk takes precedence over the embedded resource. The list of embedded names is
 * read once into Items and reused by both loaders. GetDisabledImage builds a light grey copy of an
 * image and, on request, draws the "Error 16" image, loaded through GetImage, over its top-left
 * corner.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Drawing;

namespace Garrirel.Integration.Framework.Localization
{
    public class Resources
    {
        /// <summary>
        /// Holds the manifest resource names, filled on the first GetIcon or GetImage call; being
        /// public and static, any change to it alters which embedded names both loaders accept.
        /// </summary>
        public static IList Items = null;
        /// <summary>
        /// Prefix that embedded names are checked against, since manifest names carry the namespace
        /// before the locale.
        /// </summary>
        public static string Namespace = typeof(Resources).Namespace;

        public static Icon GetIcon(string imageIdentifier)
        {
            if (Items == null)
            {
                Items = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            }

            Icon embeddedResource = null;
            Icon fileResource = null;
            string fileName = null;

            // check the embedded files.
            foreach (string extension in Resources.IconFileExtensions)
            {
                // The empty first extension lets an identifier that already carries one, such as
                // "Save.ico", match directly.
                try
                {
                    // With locale "Default", identifier "Save" and ".png", this gives
                    // "Default.Images.Save.png", checked as
                    // "Garrirel.Integration.Framework.Localization.Default.Images.Save.png".
                    fileName = Functions.Strings.Append(Locale.CurrentLocale, ".Images.", imageIdentifier, extension);
                    if (Items.Contains(Functions.Strings.Append(Namespace, ".", fileName)))
                    {
                        // The Type overload resolves the name relative to the namespace of
                        // Resources, which is why the namespace is left out of fileName here.
                        embeddedResource = new Icon(typeof(Resources), fileName);
                        if (embeddedResource != null)
                            break;
                    }
                }
                catch
                {
                    // An embedded resource that exists but cannot be read as an icon leaves null,
                    // and the loop moves on to the next extension.
                    embeddedResource = null;
                }
            }

            // check the file system files. --this overrides any other files.
            if (Directory.Exists(Resources.ResourcePath))
            {
                // This loop uses the image extensions and has no break, so every existing file is
                // tried in turn and the last one found sets fileResource, to null if it fails to
                // load.
                foreach (string extension in Resources.ImageFileExtensions)
                {
                    fileName = Path.Combine(Resources.ResourcePath, Functions.Strings.Append(imageIdentifier, extension));
                    if (File.Exists(fileName))
                    {
                        try
                        {
                            fileResource = new Icon(fileName);
                        }
                        catch
                        {
                            fileResource = null;
                        }
                    }
                }
            }

            // A disk file wins over an embedded resource; when neither loads, the caller gets
            // null.
            if (fileResource != null)
                return fileResource;
            else if (embeddedResource != null)
                return embeddedResource;

            // found nothing, return nothing.
            return null;
        }

        public static Bitmap GetImage(string imageIdentifier)
        {
            return GetImage(imageIdentifier, null);
        }
        /// <summary>
        /// Retrieves an image based on its name, optionally providing a backup if the image is unavailable.
        /// </summary>
        /// <param name="imageIdentifier">The main image you want me to get. Doesn't need an extension.</param>
        /// <param name="backupImageIdentifier">If you supply this and I don't find your main image, I will retrieve this image. Doesn't need an extension.</param>
        /// <returns></returns>
        public static Bitmap GetImage(string imageIdentifier, string backupImageIdentifier)
        {
            if (Items == null)
            {
                Items = Assembly.GetExecutingAssembly().GetManifestResourceNames();
            }

            Bitmap embeddedResource = null;
            Bitmap fileResource = null;
            string fileName = null;

            // check the embedded files.
            foreach (string extension in Resources.ImageFileExtensions)
            {
                try
                {
                    fileName = Functions.Strings.Append(Locale.CurrentLocale, ".Images.", imageIdentifier, extension);
                    // The embedded loop stops at the first extension that loads, so with both
                    // "Save.gif" and "Save.png" embedded, identifier "Save" returns the gif.
                    if (Items.Contains(Functions.Strings.Append(Namespace, ".", fileName)))
                    {
                        embeddedResource = new Bitmap(typeof(Resources), fileName);
                        if (embeddedResource != null)
                            break;
                    }
                }
                catch
                {
                    embeddedResource = null;
                }
            }

            // check the file system files. --this overrides any other files.
            if (Directory.Exists(Resources.ResourcePath))
            {
                foreach (string extension in Resources.ImageFileExtensions)
                {
                    fileName = Path.Combine(Resources.ResourcePath, Functions.Strings.Append(imageIdentifier, extension));
                    if (File.Exists(fileName))
                    {
                        try
                        {
                            fileResource = new Bitmap(fileName);
                        }
                        catch
                        {
                            fileResource = null;
                            // A file that exists but cannot be decoded falls through to the next
                            // extension, and the first file that loads ends the loop.
                            continue;
                        }
                        break;
                    }
                }
            }

            if (fileResource != null)
                return fileResource;
            else if (embeddedResource != null)
                return embeddedResource;
            else if (backupImageIdentifier != null)
                return GetImage(backupImageIdentifier);

            // found nothing, return nothing.
            return null;
        }

        public static string ResourcePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Garrirel\Integration\Resources"); }
        }
        private static string[] ImageFileExtensions
        {
            // The order of this list sets priority in both loaders, with an exact name match ("")
            // tried first.
            get { return new string[] { "", ".bmp", ".gif", ".jpg", ".png", ".ico" }; }
        }

        private static string[] IconFileExtensions
        {
            get { return new string[] { "", ".ico", ".bmp", ".gif", ".png" }; }
        }

        public static Image GetDisabledImage(Image image, bool error)
        {
            // Drawing happens on a copy, so the caller's image is left as it is, and the caller
            // owns the returned bitmap.
            Bitmap bmp = new Bitmap(image);

            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    System.Drawing.Color original = bmp.GetPixel(x, y);
                    int average = (original.R + original.G + original.B) / 3;
                    // Moves the grey level three quarters of the way toward white with integer
                    // division; pixel (200, 100, 0) averages 100, and 100 + 155 / 4 * 3 = 100 +
                    // 114 = 214, while black becomes 189 and white stays 255.
                    average = average + (255 - average) / 4 * 3;
                    // FromArgb with three values gives an opaque colour, so transparent pixels of
                    // the source also come out as opaque light grey.
                    bmp.SetPixel(x, y, Color.FromArgb(average, average, average));
                }
            }

            if (error)
            {
                // The overlay is drawn pixel for pixel from the top-left corner at its own size,
                // clipped to the image.
                Bitmap err = Resources.GetImage("Error 16");
                // Both bounds keep the overlay inside the copy when the error image is larger than
                // the source.
                for (int y = 0; y < err.Height && y < bmp.Height; y++)
                {
                    for (int x = 0; x < err.Width && x < bmp.Width; x++)
                    {
                        Color c = err.GetPixel(x, y);
                        // For a colour read with GetPixel, Name is its ARGB value in hexadecimal,
                        // so opaque white pixels of the overlay are skipped and act as
                        // transparent.
                        if (c.Name != "ffffffff")
                            bmp.SetPixel(x, y, Color.FromArgb(200, c));
                    }
                }
                // GetImage loads a new overlay on every call.
                err.Dispose();
            }

            return bmp;
        }
    }
}
