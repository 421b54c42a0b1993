/*
 * A plain holder that pairs a menu command with the text, image and category used to present it.
 * Each chained constructor adds one more of these values on top of the previous one.
 */
using System.Drawing;
using BraviDor.UI.Controls.AMContextMenus.Commands;

namespace BraviDor.UI.Controls.AMContextMenus
{
    public class AMMenuCommandView
    {
        private string _categoryName;

        public AMMenuCommandView(AMMenuAbstractCommand command)
        {
            Command = command;
        }

		public AMMenuCommandView(AMMenuAbstractCommand command, string text): this(command)
		{
			Text = text;
		}

		public AMMenuCommandView(AMMenuAbstractCommand command, string text, Image image): this(command, text)
		{
			Image = image;
		}

        public AMMenuCommandView(AMMenuAbstractCommand command, string text, Image image, string categoryName) : this(command, text, image)
        {
            CategoryName = categoryName;
        }

        public AMMenuAbstractCommand Command { get; set; }

        public string Text { get; set; }

        public Image Image { get; set; }

        /// <summary>
        /// Reads "General" whenever the category is null or empty, so callers never get null here.
        /// The stored value is left as assigned.
        /// </summary>
        public string CategoryName
        {
            get => string.IsNullOrEmpty(_categoryName) ? "General" : _categoryName;
            set => _categoryName = value;
        }
    }
}
