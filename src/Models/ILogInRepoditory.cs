/*
 * Login operations, bound to LogInRepository in Ninject; LogIn maps one Login to another.
 */
using System.Web;
namespace final_project.Models
{
    public interface ILogInRepoditory
    {
        Login LogIn(Login l);
        void SignUp(Login l);
    }
}
