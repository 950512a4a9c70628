/*
 * Holds, for one tab page, its database table name and the combo box chosen for each ODBC field.
 */
using System.Collections.Generic;
using TalveVo.DataProviders.Odbc;
using System.Windows.Forms;

namespace TalveVo.UI
{
    public class TabGroupDetail
    {
        public string DbTableName;
        public TabPage Tab;
        public Dictionary<OdbcFieldId, ComboBox> ComboBoxNames = new Dictionary<OdbcFieldId, ComboBox>();
    }
}
