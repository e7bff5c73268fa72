// Stand-in for Microsoft.Reporting.WinForms.RenderingExtension (ReportViewer): an export format the viewer offers.
// The visibility is kept in the private field m_isVisible, as in the real class; callers switch formats off through it.
namespace Microsoft.Reporting.WinForms
{
    public sealed class RenderingExtension
    {
        private readonly string m_name;
        private readonly string m_localizedName;
        private bool m_isVisible;

        internal RenderingExtension(string name, string localizedName, bool isVisible)
        {
            this.m_name = name;
            this.m_localizedName = localizedName;
            this.m_isVisible = isVisible;
        }

        public string Name
        {
            get { return this.m_name; }
        }

        public string LocalizedName
        {
            get { return this.m_localizedName; }
        }

        public bool Visible
        {
            get { return this.m_isVisible; }
        }
    }
}
