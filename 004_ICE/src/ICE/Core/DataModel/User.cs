/*
 * Plain user record with name, full name, email and two flags.
 */
namespace Ice.Core.DataModel
{
    public class User
    {
        public string Name { get; set; }

        public string FullName { get; set; }

        public string Email { get; set; }

        public bool IsPrilarexCentralAdmin { get; set; }
        
        public bool IsDefaultUser { get; set; }
    }
}
