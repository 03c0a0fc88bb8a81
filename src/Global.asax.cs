/*
 * Sets up the site at start: Web API settings, global filters, one default route and the SQLite
 * database.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using final_project.Models;

namespace final_project
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteTable.Routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
            // Builds the schema and the seeded admin row; a database that already has tables is
            // left unchanged, with no migration.
            new DataEntities3().Database.EnsureCreated();
        }
    }
}
