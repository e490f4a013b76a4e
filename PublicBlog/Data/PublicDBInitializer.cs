/*
 * Seeds a new database with one Admin role, one user with a hashed password, and the UserRole row
 * that links them. Because the class derives from CreateDatabaseIfNotExists, Seed runs only when
 * the database is created, never against an existing one.
 */
using System;
using System.Web;
using PublicBlog.Models;
using System.Data.Entity;
using System.Web.Helpers;

namespace PublicBlog.Data
{
    public class PublicDBInitializer : CreateDatabaseIfNotExists<PublicDBContext>
    {
        protected override void Seed(PublicDBContext context)
        {
            base.Seed(context);

            var role = new Role()
            {
                IsDeleted = false,
                CreateDate = DateTime.Now,
                RoleName = "Admin"
            };
            context.Role.Add(role);

            var userProfile = new UserProfile()
            {
                UserName = "siteadmin",
                Email = "siteadmin@mail.example",
                Phone = "05550000000",
                Password = Crypto.HashPassword("<admin-password>"),
                CreateDate = DateTime.Now,
            };
            context.UserProfile.Add(userProfile);
            // Saving before the link is built makes the database assign userProfile.ID and
            // role.ID, which the UserRole row needs.
            context.SaveChanges();
            

            context.UserRole.Add(new UserRole()
            {
                CreateDate = DateTime.Now,
                IsDeleted = false,
                UserID = userProfile.ID,
                RoleID = role.ID
            });
            
            context.SaveChanges();
        }
    }
}
