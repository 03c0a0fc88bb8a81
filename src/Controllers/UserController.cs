/*
 * MVC controller whose Index and Search actions each render their default view without a model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace final_project.Controllers
{
    public class UserController : Controller
    {
        // GET: User
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Search()
        {
            return View();
        }
    }
}
