/*
 * Serves the public site pages, login, sign-up, search and comments, with records read through
 * DataEntities3. LogIn1 sets the session keys Name and UID, and for non-"User" accounts also
 * "admin", which AdminController checks. AddComment needs UID and sends anonymous callers to
 * LogIn. Logout clears all three keys. Verify answers in JSON whether a login name already exists.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using final_project.Models;

namespace final_project.Controllers
{
    public class HomeController : Controller
    {

        ILogInRepoditory repository;
        DataEntities3 de = new DataEntities3();
        public HomeController(ILogInRepoditory repository)
        {
            this.repository = repository;
        }
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult About()
        {
            return View();
        }
        
        public ActionResult Designs()
        {
                return View();
        }

        public ActionResult Search()
        {
            return View();
        }

        public ActionResult Search1(Mehndi m)
        {
            try
            {
                // Returns the first Mehndi whose Price equals the submitted price. When nothing
                // matches, First throws and the caller is sent back to Search.
                Mehndi m1 = de.Mehndis.First(x => x.Price == m.Price);
                return View(m1);
            }
            catch (Exception)
            {
                return RedirectToAction("Search");
            }
        }

        public ActionResult PicShow()
        {
            DataEntities3 de = new DataEntities3();
            // The set itself is handed to the view, so the query runs only when the view
            // enumerates it.
            ViewBag.imgs = de.Mehndis;
            return View();
        }

        public ActionResult AddComment(Comment c)
        {
            DataEntities3 de = new DataEntities3();
            if (Session["UID"] == null)
                return Redirect("~/Home/LogIn");
            // LogIn1 stores UID as an int, so the cast holds. MId comes from the raw request, and
            // Int32.Parse throws if it is missing or not numeric.
            c.UserId = (int)Session["UID"];
            c.MId = Int32.Parse(Request["MId"]);
            c.DateTime = DateTime.Now;
            de.Comments.Add(c);
            de.SaveChanges();
            return RedirectToAction("About", "Home");

        }

        public ActionResult Comment()
        {
            return View();
        }

        public ActionResult Contact()
        {
            return View();
        }
        public ActionResult DelComment()
        {
            return View();
        }

        public ActionResult LogIn1(Login l)
        {

            // A null result means no matching login, and the login form is shown again.
            Login l1 = repository.LogIn(l);

            if (l1 == null)
            {
                return View("LogIn");
            }

            Session["Name"] = l1.Name;
            Session["UID"] = l1.Id;

            // Any Type other than exactly "User" is given the admin session flag.
            if (l1.Type.Equals("User"))
            {
                return View("About");
            }
            else
            {
                Session["admin"] = "abc";
                // Only the presence of the "admin" value matters to AdminController, not what it
                // contains.
                return Redirect("/Admin/Index");
            }
        }
        public ActionResult LogIn()
        {
            return View();
        }
        public ActionResult Logout()
        {
            // Setting the keys to null makes every null check treat the caller as signed out.
            Session["Name"] = null;
            Session["UID"] = null;
            Session["admin"] = null;
            return View("SignUp");
        }
        public ActionResult SignUp1(Login l)
        {
            // Type is forced to "User", so accounts created here never receive the admin flag at
            // login.
            l.Type = "User";
            repository.SignUp(l);
            return View("LogIn");
        }
        public ActionResult SignUp()
        {
            return View();
        }

        [AllowAnonymous]
        public JsonResult Verify()
        {
            DataEntities3 de = new DataEntities3();
            string name = Request["Name"];

            try
            {
                // True means the name is already taken. When no login has the name, First throws
                // and false is returned.
                de.Logins.First(x => x.Name == name);
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception)
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }

        }

        public ActionResult Mehndi()
        {
            return View();
        }
        public ActionResult Barat()
        {
            return View();
        }
        public ActionResult Walima()
        {
            return View();
        }
        public ActionResult Detail1()
        {
            return View();
        }
        public ActionResult Detail2()
        {
            return View();
        }
        public ActionResult Detail3()
        {
            return View();
        }

    }
}
