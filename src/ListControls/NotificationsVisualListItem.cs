/*
 * Draws one notification in an icon list view: a read-status icon, a column with the title and
 * start time, and an action-status icon, laid out in a horizontal stack that fills the item. Every
 * handler casts Data.Value to INotificationAction, and SynchronizeProperties refreshes fonts,
 * icons, background and texts from it whenever the item is synchronized. Clicking the read icon or
 * the title marks the notification read through NotificationsMenuController, and clicking the
 * title also calls Display. Hovering over the title underlines it and keeps bold for unread items.
 */
using BraviDor.Data;
using BraviDor.UI.Common.Extensions;
using BraviDor.UI.Controls.AMControllers;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Entities;
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.RenderingHelpers;
using Telerik.WinControls.UI;

namespace BraviDor.UI.Controls.ListControls
{
    internal class NotificationsVisualListItem : IconListViewVisualItem
    {
        private LightVisualElement _imageReadStatus;
        private LightVisualElement _titleElement;
        private LightVisualElement _timeElement;
        private LightVisualElement _imageActionStatus;
        private StackLayoutPanel _stackLayout;
        private StackLayoutPanel _stackLayoutMain;


        /// <summary>
        /// Titles longer than this many characters are cut and given a ".." suffix, and the full
        /// text stays in the tooltip.
        /// </summary>
        private const short MaxCharsInTitle = 24;
        /// <summary>
        /// The start time is shown as 24-hour clock time only, for example 14:05:09, with no date.
        /// </summary>
        private const string TimeFormat = "HH:mm:ss";

        protected override void CreateChildElements()
        {
            // The main stack holds, from left to right, the read icon, the vertical title and time
            // stack, and the action icon, in the order they are added below.
            _stackLayoutMain = new StackLayoutPanel { Orientation = Orientation.Horizontal};
            
            _stackLayout = new StackLayoutPanel
                           {
                               Orientation = Orientation.Vertical, 
                               BorderThickness = new Padding(0), 
                               Alignment = ContentAlignment.TopLeft
                           };

            _imageReadStatus = new LightVisualElement
                               {
                                   DrawText = false, 
                                   ImageLayout = ImageLayout.Center,
                                   StretchVertically = false,
                                   Margin = new Padding(10, 12, 10, 0)
                               };
            _imageReadStatus.Click+=new EventHandler(MarkAsRead);
            _stackLayoutMain.Children.Add(_imageReadStatus);

            _titleElement = new LightVisualElement
                            {
                                Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point),
                                MinSize = new Size(185, 17),
                                TextAlignment = ContentAlignment.TopLeft,
                                Margin = new Padding(0, 5, 0, 0),
                                ForeColor = AMColors.Color1()
                            };
            // Hover and leave swap the title font, and a click both marks the item read and opens
            // it.
            _titleElement.MouseHover+=new EventHandler(TitleHover);
            _titleElement.MouseLeave += new EventHandler(TitleLeave);
            _titleElement.Click+=new EventHandler(TitleClick);
            _stackLayout.Children.Add(_titleElement);

            _timeElement = new LightVisualElement
                               {
                                   Font = new Font("Segoe UI", 8F),
                                   TextAlignment = ContentAlignment.TopLeft,
                                   Margin = new Padding(0, 0, 0, 0),
                                   ForeColor = Color.FromArgb(255, 114, 118, 125)
                               };

            _stackLayout.Children.Add(_timeElement);
            _stackLayoutMain.Children.Add(_stackLayout);
            
            _imageActionStatus = new LightVisualElement
                                 {
                                     DrawText = false, 
                                     ImageLayout = ImageLayout.None,
                                     StretchVertically = false, 
                                     Margin = new Padding(0, 12, 0, 5),
                                     Alignment = ContentAlignment.TopRight
                                 };
            _stackLayoutMain.Children.Add(_imageActionStatus);

            // The custom layout is added before base.CreateChildElements runs. The border settings
            // that follow leave only a 1-pixel bottom line as a separator between items.
            this.Children.Add(_stackLayoutMain);
            base.CreateChildElements();

            this.BorderBottomColor = Color.FromArgb(255, 110, 153, 210);
            this.BorderGradientStyle = GradientStyles.Solid;
            this.DrawBorder = true;
            this.BorderBoxStyle = BorderBoxStyle.FourBorders;
            this.BorderTopWidth = 0;
            this.BorderRightWidth = 0;
            this.BorderLeftWidth = 0;
            this.BorderBottomWidth = 1;
            this.DrawFill = true;
        }

        #region EventHandlers
        private void MarkAsRead(object sender, EventArgs e)
        {
            // The look is updated here directly, matching the read branch of
            // SynchronizeProperties, so the change shows without waiting for a resynchronization.
            this._titleElement.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            _imageReadStatus.Image = Resources.nt_read;
            this.BackColor = Color.White;
            INotificationAction notficationActionItem = (INotificationAction)Data.Value;
            // ItemIsRead is set before UpdateItem so the controller receives the read state. Only
            // finished actions also go through EditFileAsRead.
            notficationActionItem.ItemIsRead = true;
            NotificationsMenuController.Controller.UpdateItem(notficationActionItem);

            if (notficationActionItem.ActionIsFinished)
            {
                NotificationsMenuController.Controller.EditFileAsRead(notficationActionItem);
            }
        }

        private void SetActionStatus()
        {
            INotificationAction notficationActionItem = (INotificationAction)Data.Value;
            // A status with no case here leaves the image and tooltip as they were.
            switch (notficationActionItem.NotificationStatus)
            {
                case NotificationStatus.Success:
                    _imageActionStatus.Image = Resources.finished;
                    _imageActionStatus.ToolTipText = "Done";
                    break;

                case NotificationStatus.Error:
                    _imageActionStatus.Image = Resources.failed;
                    _imageActionStatus.ToolTipText = "Failed";
                    break;

                case NotificationStatus.Processing:
                    _imageActionStatus.Image = Resources.started_oval;
                    _imageActionStatus.ToolTipText = "Processing";
                    break;

                case NotificationStatus.Warning:
                    _imageActionStatus.Image = Resources.warning;
                    _imageActionStatus.ToolTipText = "Warning";
                    break;

                default:
                    break;
            }
        }

        private void TitleHover(object sender, EventArgs e)
        {
            INotificationAction notficationActionItem = (INotificationAction)Data.Value;
            // Unread items get an underlined bold title and read items an underlined regular one,
            // so hovering keeps the weight that marks the read state.
            this._titleElement.Font = notficationActionItem.ItemIsRead ? new Font("Segoe UI", 9F, FontStyle.Underline, GraphicsUnit.Point) : new Font("Segoe UI", 9F, FontStyle.Underline | FontStyle.Bold, GraphicsUnit.Point);   
        }

        private void TitleLeave(object sender, EventArgs e)
        {
            // This restores the title font for the item's read state on mouse leave.
            INotificationAction notficationActionItem = (INotificationAction)Data.Value;
            this._titleElement.Font = notficationActionItem.ItemIsRead ? new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point) : new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
        }

        private void TitleClick(object sender, EventArgs e)
        {
            INotificationAction notficationActionItem = (INotificationAction)Data.Value;
            // Opening a notification through its title always marks it read first, and only then
            // calls Display.
            MarkAsRead(sender, e);
            notficationActionItem.Display();
        }
        #endregion

        protected override void SynchronizeProperties()
        {
            INotificationAction notificationActionItem = (INotificationAction) Data.Value;

            // Read items get a regular title, the read icon and a white background. Unread items
            // get a bold title, the unread icon and a tinted background.
            if (notificationActionItem.ItemIsRead)
            {
                this._titleElement.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
                _imageReadStatus.Image = Resources.nt_read;
                this.BackColor = Color.White;
            }
            else
            {
                _imageReadStatus.Image = Resources.nc_unread;
                this._titleElement.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
                this.BackColor = Color.FromArgb(255, 230, 238, 254);
            }

            
            _titleElement.ToolTipText = notificationActionItem.Title;

            // A null or empty title shows "Loading...". Otherwise, for example, a 30-character
            // title becomes its first 24 characters plus "..", 26 characters in all.
            _titleElement.Text = string.IsNullOrEmpty(notificationActionItem.Title) ? "Loading..." : Truncate(notificationActionItem.Title, MaxCharsInTitle);
            _timeElement.Text = notificationActionItem.StartTime.ToString(TimeFormat);

            SetActionStatus();
        }

        private static string Truncate(string value, int maxLength)
        {
            // Null and empty values are returned unchanged, and a value of exactly maxLength is
            // kept whole.
            if (string.IsNullOrEmpty(value)) return value;
            return value.Length <= maxLength ? value : value.Substring(0, maxLength) + "..";
        }

        protected override SizeF MeasureOverride(SizeF availableSize)
        {
            // The item's size comes from the base measure. The main stack is measured within that
            // size, but its own desired size is not returned.
            SizeF sizeF = base.MeasureOverride(availableSize);
            _stackLayoutMain.Measure(sizeF);

            return sizeF;
        }

        protected override SizeF ArrangeOverride(SizeF finalSize)
        {
            base.ArrangeOverride(finalSize);
            // The main stack is placed at the item's origin and given the full final size.
            _stackLayoutMain.Arrange(new RectangleF(PointF.Empty, finalSize));

            return finalSize;
        }
    }
}
