/*
 * A plain holder for a user name and password pair.
 */
namespace BraviDor.UI.Controls.AMContextMenus{
  public class Credentials{
    public string Username { get; set; }

    public string Password { get; set; }
  }
}
