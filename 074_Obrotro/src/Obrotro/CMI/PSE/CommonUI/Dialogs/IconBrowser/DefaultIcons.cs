/*
 * An IconId subclass that exposes a fixed set of icons as shared static instances, each made from
 * an image base name, for use with the icon browser.
 */
using Obrotro.CMI.PSE.Core.Resources;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser
{
    public class DefaultIcons : IconId
    {
        protected DefaultIcons(string imageBaseName) : base(imageBaseName) { }

        public static readonly DefaultIcons Streaming           = new DefaultIcons("000_STREAMING");
        public static readonly DefaultIcons CtxNotepad          = new DefaultIcons("005_CTXNOTEPAD");
        public static readonly DefaultIcons Page                = new DefaultIcons("015_PAGE");
        public static readonly DefaultIcons SingleUser          = new DefaultIcons("015_USER");
        public static readonly DefaultIcons WebIndex            = new DefaultIcons("015_WEBINDEX");
    }
}
