/*
 * Shows a password dialog whose OK and Cancel buttons set the dialog result; the constructor
 * translates the Cancel caption and registers the masked password box with a Keypop instance.
 */
namespace Tundra
{
  using System;
  using System.Windows.Forms;
  using System.Data.SqlServerCe;
  using NorleRio;
  using Tundra;

  public partial class frmPassword : System.Windows.Forms.Form
  {
    Keypop keybd;

    public frmPassword() {
      InitializeComponent();
      Global.TransDialog(new Global.LangTrans[] {
                             new Global.LangTrans(btnCancel,"Annuler")
                           });
      keybd = new Keypop();
      keybd.Add(txtPassword, Global.GetLang("PASSWORD", "PASSWORD"), true);
    }

    private void frmPassword_Load(object sender, EventArgs e) {
    }
  }
}
