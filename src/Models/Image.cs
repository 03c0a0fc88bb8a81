/*
 * Data class tying an image string to another record through the integer MId.
 */
using System.Web;

namespace final_project.Models
{
    public class Image
    {
        public int Id { get; set; }
        public string Image1 { get; set; }
        public int MId { get; set; }
    }
}
