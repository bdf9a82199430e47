/*
 * Callbacks a parent implements so a combo-box header column can request list-item updates and
 * tagging.
 */
using ElreVan.CustomDataGridView;

namespace ElreVan.CustomDataGridView
{
    public interface IInterfaceToParent
    {
            void UpdateComboListItem(DataGridViewComboBoxHeaderColumn column);
          void SetTag(DataGridViewComboBoxHeaderColumn column);
    }
}
