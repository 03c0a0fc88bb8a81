/*
 * An account row; the seeded administrator has Type set to Admin.
 */
namespace final_project.Models
{
    public class Login
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Type { get; set; }
    }
}
