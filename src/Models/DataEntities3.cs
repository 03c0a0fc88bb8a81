/*
 * EF Core context over SQLite, with its connection string from the DataEntities3 config entry. The
 * model links Mehndi rows to comments and wishes, links wishes to logins, and seeds one admin
 * account.
 */
namespace final_project.Models
{
    using System.Configuration;
    using Microsoft.EntityFrameworkCore;
    public class DataEntities3 : DbContext
    {
        public DbSet<Mehndi> Mehndis { get; set; }
        public DbSet<Comment> Comments { get; set; }
        public DbSet<Login> Logins { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(ConfigurationManager.ConnectionStrings["DataEntities3"].ConnectionString);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Comment has no navigation back to Mehndi, so WithOne() takes no argument and MId
            // alone carries the link.
            modelBuilder.Entity<Mehndi>().HasMany(m => m.Comments).WithOne().HasForeignKey(c => c.MId);
            modelBuilder.Entity<Mehndi>().HasMany(m => m.Wishes).WithOne(w => w.Mehndi).HasForeignKey(w => w.ImId);
            modelBuilder.Entity<Wish>().HasOne(w => w.Login).WithMany().HasForeignKey(w => w.Uid);
            // Seed rows need their key set by hand; this one is written when the schema is
            // created.
            modelBuilder.Entity<Login>().HasData(new Login { Id = 1, Name = "admin", Password = "admin", Type = "Admin" });
        }
    }
}
