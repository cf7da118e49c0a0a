/*
 * Turns image names into URI-like strings and reads packaged assets as text, both through the
 * Android context given at construction. Web URLs pass through unchanged, absolute paths get a
 * file scheme, and any other name becomes a lowercase "res:" resource name.
 */
using System;
using System.IO;
using Belnenor.Common;

namespace Belnenor.Android.Helpers
{
    public class FileHelper : IFileHelper
    {
        private global::Android.Content.Context context;

        public FileHelper(global::Android.Content.Context context)
        {
            this.context = context;
        }

        public string PathResolverByName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (name.StartsWith("http://") || name.StartsWith("https://"))
                {
                    return name;
                }
                else if (name.StartsWith("/"))
                {
                    return "file://" + name;
                }
                else
                {
                    // Only a leading "res:" is removed; the other replacements are case-sensitive
                    // and remove every occurrence. For example, "res:Cat.png" becomes "res:cat".
                    name = name.StartsWith("res:") ? name.Substring("res:".Length) : name;
                    // Every colon is removed, so "a:b.png" ends up as "res:ab".
                    name = name.Replace(":", string.Empty);
                    name = name.Replace(".jpg", string.Empty);
                    name = name.Replace(".jpeg", string.Empty);
                    name = name.Replace(".png", string.Empty);
                    name = name.Trim();

                    string imageResourceName = $"res:{name.ToLower()}";

                    if (imageResourceName != null)
                    {
                        return imageResourceName;
                    }
                    else
                    {
                        return name;
                    }
                }
            }
            else
            {
                // A null or empty name is returned as given, so null stays null.
                return name;
            }
        }

        /// <summary>
        /// Reads a whole asset from the APK as text. An asset that doesn't exist throws.
        /// </summary>
        public string ReadFileFromBundle(string file)
        {
            // Disposing the reader also closes the asset stream.
            using (var reader = new StreamReader(context.Assets.Open(file)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
