using System.Windows.Forms;

namespace ElreVan.CustomDataGridView
{
    /// <summary>
    /// A grid column whose header carries a combo box; its owner implements IInterfaceToParent.
    /// </summary>
    public class DataGridViewComboBoxHeaderColumn : DataGridViewTextBoxColumn
    {
    }
}
