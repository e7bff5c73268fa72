// Stand-in for the FDT 2 standard library type Fdt.UserInfo: the frame's current user, role and project.
namespace Fdt
{
    public class UserInfo
    {
        public enum UserLevel
        {
            Observer,
            Operator,
            Engineer,
            OffLine,
            Maintenance
        }

        public UserInfo()
        {
        }

        public UserInfo(string name, UserLevel level, string projectName)
        {
            Name = name;
            Level = level;
            ProjectName = projectName;
        }

        public string Name { get; set; }

        public UserLevel Level { get; set; }

        public string ProjectName { get; set; }
    }
}
