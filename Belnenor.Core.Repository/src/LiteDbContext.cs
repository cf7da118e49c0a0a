using LiteDB;
using Belnenor.Models;
using Belnenor.Models.DTO;
using System.IO;

namespace Belnenor.Core.Repository
{
    /// <summary>
    /// Opens a fresh LiteDatabase on the same device file for every call, so no handle stays open
    /// between operations.
    /// </summary>
    public class LiteDbContext : IDbContext
    {
        private const string dbName = "offline.db";

        private string dbPath;
        private ConnectionString connectionString;

        public LiteDbContext(Common.IEnvironment environment)
        {
            dbPath = Path.Combine(environment.LocalFolder, dbName);

            // Upgrade lets LiteDB open a data file written in an older file format by converting
            // it. Shared: the contexts opened at once on this file take turns (LiteDB 5 opens it
            // directly otherwise, and two writers at once break it).
            connectionString = new ConnectionString() { Filename = dbPath, Upgrade = true, Connection = ConnectionType.Shared };

            InitMapping();
        }

        /// <summary>
        /// The mapping goes into the process-wide BsonMapper.Global, so each new context registers
        /// it again; course maps are keyed by CourseId, so one map per course.
        /// </summary>
        private void InitMapping()
        {
            BsonMapper.Global.Entity<MainMenuDto>().Id(x => x.Id);
            BsonMapper.Global.Entity<ApplicationConfiguration>().Id(x => x.Id);
            BsonMapper.Global.Entity<DefaultCourseNavigationDto>().Id(x => x.Id);
            BsonMapper.Global.Entity<User>().Id(x => x.Id);
            BsonMapper.Global.Entity<CourseDto>().Id(x => x.Id);
            BsonMapper.Global.Entity<CourseMapDto>().Id(x => x.CourseId);
            // The stored maps are the two subtypes, which get mappers of their own.
            BsonMapper.Global.Entity<LessonsCourseMapDto>().Id(x => x.CourseId);
            BsonMapper.Global.Entity<DynamicCourseMapDto>().Id(x => x.CourseId);
            BsonMapper.Global.Entity<LessonDefinitionDto>().Id(x => x.Id);
            BsonMapper.Global.Entity<LessonVersionDto>().Id(x => x.Id);
        }

        public LiteDatabase GetDatabase()
        {
            return new LiteDatabase(connectionString);
        }
    }
}
