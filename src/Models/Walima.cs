/*
 * Plain data class with an id, description text, integer price and image string.
 */
using System.Web;

namespace final_project.Models
{
    public class Walima
    {
        public int Id { get; set; }
        public string Details { get; set; }
        public int Price { get; set; }
        public string Images { get; set; }
    }
}
