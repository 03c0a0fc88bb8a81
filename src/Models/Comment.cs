/*
 * A comment row; MId is its foreign key to the Mehndi it belongs to, as set in DataEntities3.
 */
namespace final_project.Models
{
    using System;
    public class Comment
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int MId { get; set; }
        public DateTime DateTime { get; set; }
        public string Comment1 { get; set; }
    }
}
