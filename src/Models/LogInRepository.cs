/*
 * Reads and adds Login rows through one context that the repository creates once and keeps.
 */
using System.Linq;
namespace final_project.Models
{
    public class LogInRepository : ILogInRepoditory
    {
        DataEntities3 de = new DataEntities3();
        public Login LogIn(Login l)
        {
            // Both name and password must match; gives null when no row does.
            return de.Logins.FirstOrDefault(x => x.Name == l.Name && x.Password == l.Password);
        }
        public void SignUp(Login l)
        {
            de.Logins.Add(l);
            de.SaveChanges();
        }
    }
}
