/*
 * A Telerik menu item that carries one command. Its text and image come from a command view,
 * hovering swaps its colours, and a click awaits the command's Execute. License exceptions raised
 * by the command become an error box, and disposing through IDisposable first detaches the click
 * handler.
 */
using System;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using BraviDor.Licensing.AMLicenseReader.Exceptions;
using BraviDor.UI.Controls;
using BraviDor.UI.Entities;
using BraviDor.UI.Controls.Properties;
using BraviDor.UI.Controls.AMContextMenus.Commands;

namespace BraviDor.UI.Controls.AMContextMenus{
  public class AMRadMenuItem : RadMenuItem, IDisposable{
    private readonly AMMenuAbstractCommand command;

    public AMMenuItemType Type { get; set; }

    public AMRadMenuItem( AMMenuCommandView commandView )
      : base( commandView.Text ){
      command = commandView.Command;
      // Icons are rescaled into a new 16×16 bitmap, and a view without an image leaves the item
      // without one.
      Image = commandView.Image != null ? new System.Drawing.Bitmap( commandView.Image, 16, 16 ) : null;

      MouseEnter += ItemMouseEnter;
      MouseLeave += ItemMouseLeave;
      Click += AMContextMenuItemClick;
    }

    private void ItemMouseEnter( object sender, EventArgs args ){
      AMRadMenuItem item = sender as AMRadMenuItem;
      if( item != null ){
        item.ForeColor = AMColors.Color1();
        item.BorderPrimitive.ForeColor = AMColors.Color3();
      }
    }

    private void ItemMouseLeave( object sender, EventArgs args ){
      AMRadMenuItem item = sender as AMRadMenuItem;
      if( item != null ){
        // Restores the normal font colour and a white border, undoing what ItemMouseEnter set.
        item.ForeColor = AMColors.FontColor();
        item.BorderPrimitive.ForeColor = System.Drawing.Color.White;
      }
    }

    private async void AMContextMenuItemClick( object sender, EventArgs e ){
      try{
        await command.Execute();
      }
      catch( AmLicenseException licenseException ){
        // An empty license message falls back to the generic not-licensed text. Other exception
        // types are not caught here.
        AMMessageBox.ShowErrorMessage( string.IsNullOrEmpty( licenseException.Message ) ? Messages.NotLicensedExceptionMessage : licenseException.Message );
      }
    }

    #region IDispose

    void IDisposable.Dispose(){
      Click -= AMContextMenuItemClick;
      Dispose();
    }

    #endregion


  }
}
