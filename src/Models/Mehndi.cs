/*
 * Entity holding a description, integer price and image string, plus collections of Comment and
 * Wish objects reached through virtual navigation properties.
 */
namespace final_project.Models
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    public class Mehndi
    {
        public Mehndi()
        {
            // Both collections start as empty HashSets, so callers can add items without first
            // checking for null.
            this.Comments = new HashSet<Comment>();
            this.Wishes = new HashSet<Wish>();
        }
    
        public int Id { get; set; }
        public string Detail { get; set; }
        public int Price { get; set; }
        public string Images { get; set; }
    
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual ICollection<Wish> Wishes { get; set; }
    }
}
