/*
 * Opens an in-app hyperlink by parsing the URL, mapping its type to an object type and selecting
 * the first menu item that matches. Items match when their tag has exactly that type and the
 * link's id, or, for media links, when they are the untagged "Media" item. Unparsed links, unknown
 * types and links with no matching item do nothing, and every exception is swallowed.
 */
using System;
using System.Linq;
using BraviDor.Data;
using BraviDor.Data.Types;
using BraviDor.UI.Data;

using BraviDor.UI.Data.Hyperlinks;

namespace BraviDor.UI.Controls.AMControllers
{
    public static class UiHyperlinkController
    {
        public static void OpenHyperlink(string url)
        {
            try
            {
                var hyperlink = UiHyperlink.FromString(url);
                if (hyperlink != null)
                {
                    var type = GetObjectType(hyperlink.Type);

                    if (type != null)
                    {
                        // The type test uses exact GetType equality, so a tag of a derived type
                        // never matches.
                        var item = AMMenuController.Controller.GetAllMenuItems().FirstOrDefault(m =>
                        {
                            if (m.Tag != null && m.Tag.GetType() == type)
                            {
                                if (m.Tag is IAMObject obj)
                                {
                                    if (obj.Id == hyperlink.ObjectId)
                                    {
                                        return true;
                                    }
                                }
                            }
                            else if (m.Tag == null && m.ContentType == "Media" && hyperlink.Type == UiHyperlinkType.Media)
                            {
                                // Matching the Media item first sets the browser's initial media
                                // and revision as a side effect.
                                MediaBrowserControl.InitialMediaId = hyperlink.ObjectId;
                                // The first property must hold the revision; non-numeric text
                                // gives revision 0, and an empty list throws into the silent catch
                                // after the media id is already set.
                                int.TryParse(hyperlink.Properties[0], out var rev);
                                MediaBrowserControl.InitialRevisionId = rev;
                                return true;
                            }

                            return false;
                        });

                        if (item != null)
                        {
                            AMMenuController.Controller.SelectItem(item);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Only collection, layer and media links map to a type; any other value gives null, and
        /// OpenHyperlink then does nothing.
        /// </summary>
        private static Type GetObjectType(UiHyperlinkType type)
        {
            switch (type)
            {
                case UiHyperlinkType.Collection:
                    return typeof(Collection);
                case UiHyperlinkType.Layer:
                    return typeof(Layer);
                case UiHyperlinkType.Media:
                    return typeof(MediaInfo);
            }

            return null;
        }
    }
}
