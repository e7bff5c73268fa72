using System.Windows.Forms;

namespace BelneDor
{
    /// <summary>
    /// One displayed parameter of a module page: the parameter's NameID and the controls that
    /// show its value, label, status picture and unit (any of them may be null), with the dialog
    /// mode the page shows it in.
    /// </summary>
    public class ActXItemEntry
    {
        private string m_strNameID;
        private Control m_valResID;
        private Control m_labelResID;
        private Control m_statusResID;
        private Control m_unitResID;
        private TDlgModeType m_dlgMode;

        public ActXItemEntry(string nameID)
        {
            m_strNameID = nameID;
        }

        public ActXItemEntry(string nameID, Control valResID, Control labelResID, Control statusResID, Control unitResID, TDlgModeType dlgMode)
        {
            m_strNameID = nameID;
            m_valResID = valResID;
            m_labelResID = labelResID;
            m_statusResID = statusResID;
            m_unitResID = unitResID;
            m_dlgMode = dlgMode;
        }

        public string NameID
        {
            get { return m_strNameID; }
            set { m_strNameID = value; }
        }

        public Control ValResID
        {
            get { return m_valResID; }
            set { m_valResID = value; }
        }

        public Control LabelResID
        {
            get { return m_labelResID; }
            set { m_labelResID = value; }
        }

        public Control StatusResID
        {
            get { return m_statusResID; }
            set { m_statusResID = value; }
        }

        public Control UnitResID
        {
            get { return m_unitResID; }
            set { m_unitResID = value; }
        }
    }
}
