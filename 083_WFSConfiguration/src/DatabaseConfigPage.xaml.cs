using System.Windows.Controls;

namespace WFSConfiguration
{    
    public partial class DatabaseConfigPage : System.Windows.Controls.Page {
}
}
