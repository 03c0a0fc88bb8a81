/*
 * Connects a Login and a Mehndi through virtual navigation properties, alongside the integer
 * fields ImId and Uid.
 */
namespace final_project.Models
{
    using System.ComponentModel.DataAnnotations;
    public class Wish
    {
        public int Id { get; set; }
        public int ImId { get; set; }
        public int Uid { get; set; }
    
        public virtual Login Login { get; set; }
        public virtual Mehndi Mehndi { get; set; }
    }
}
