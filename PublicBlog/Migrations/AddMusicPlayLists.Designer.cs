namespace PublicBlog.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddMusicPlayLists : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddMusicPlayLists));
        
        string IMigrationMetadata.Id
        {
            get { return "201511281918423_281120152118"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
