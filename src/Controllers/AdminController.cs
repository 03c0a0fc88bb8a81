/*
 * Serves the admin pages that create and remove Mehndi records. Only callers whose session holds a
 * non-null "admin" entry get through; HomeController.LogIn1 sets that entry. AddMehndi1 saves a
 * posted record and leaves its detail and price in session for the Show view. AddMehndi2 stores
 * uploaded images on disk and records the last image name in session. Delete1 removes a record by
 * Id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using final_project.Models;

namespace final_project.Controllers
{
    public class AdminController : Controller
    {
        ILogInRepoditory repository;
        /// <summary>
        /// Each controller instance gets its own context, while Delete1 opens a separate, fresh
        /// context.
        /// </summary>
        DataEntities3 de = new DataEntities3();
        public AdminController(ILogInRepoditory repository)
        {
            this.repository = repository;
        }
        public ActionResult Index()
        {
            // Any non-null value counts as admin, since the code checks only presence.
            if(Session["admin"] != null)
            return View();
            return Redirect("~/Home/LogIn");
        }
        public ActionResult Add()
        {
            if (Session["admin"] != null)
                return View();
            return Redirect("~/Home/LogIn");
        }
        public ActionResult Delete()
        {
            return View();
        }

        [HttpPost]
        public ActionResult AddMehndi1(Mehndi m)
        {
            if (Session["admin"] == null)
                return Redirect("~/Home/LogIn");
            try
            {
                // Detail and Price go into session before saving, so they stay set even when
                // SaveChanges throws.
                Session["Detail"] = m.Detail;
                Session["Price"] = m.Price;
                de.Mehndis.Add(m);
                de.SaveChanges();
                return View("Show");
            }
            catch (Exception ex)
            {
                // The exception text is shown as a model-level error, and the Add form is shown
                // again.
                ModelState.AddModelError("", ex.Message);
                return View("Add");
            }
        }

        public ActionResult AddMehndi2(Mehndi m)
        {
            if (Session["admin"] == null)
                return Redirect("~/Home/LogIn");
            // Files with another extension are skipped, and a file with an existing name
            // overwrites the old one. For example, uploading a.jpg then b.png leaves m.Images as
            // "b.png". The Mehndi itself is not saved here.
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                // GetFileName drops any directory part the client sent with the name.
                var fileName = Path.GetFileName(file.FileName);
                if (!new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }.Contains(Path.GetExtension(fileName).ToLower()))
                    continue;

                file.SaveAs(Server.MapPath("~/Files/" + fileName));
                m.Images = fileName;
            }
            Session["img"] = m.Images;
            return View("Add");
        }
        public ActionResult Gallery()
        {
            return View();
        }
        public ActionResult Show()
        {
            return View();
        }
        public ActionResult Update()
        {
            return View();
        }
        public ActionResult Delete1(Mehndi m)
        {
            if (Session["admin"] == null)
                return Redirect("~/Home/LogIn");
            try
            {
                DataEntities3 de = new DataEntities3();
                // First throws when no row has this Id, so the catch shows the Delete view with
                // the message.
                Mehndi m1 = de.Mehndis.First(it => it.Id == m.Id);

                
                de.Mehndis.Remove(m1);
                
                de.SaveChanges();
                return RedirectToAction("Index");
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("", ex.Message);
                return View("Delete");
            }
        }
        

    }
}
