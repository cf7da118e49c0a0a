// Stands in for the Belnenor server API: the host and its endpoints, with the JSON conventions of Belnenor.ServerApi's ServerRequest
// (Newtonsoft default settings, enums as numbers, multipart parts in send order, bearer token; 401 without a valid one).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Belnenor.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Net.Http.Headers;
using Newtonsoft.Json;

namespace Belnenor.ServerStub
{
    public class Program
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        public static void Main(string[] args) => Build(args).Run();

        /// <summary>Builds and starts the server on url (e.g. from a test); stop it with StopAsync / DisposeAsync.</summary>
        public static WebApplication Start(string url)
        {
            var app = Build(new[] { "--urls", url });
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        /// <summary>The server with a fresh in-memory store (app.Services holds the Store).</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ApplicationName = typeof(Program).Assembly.GetName().Name });
            var url = builder.Configuration["urls"];
            if (string.IsNullOrEmpty(url)) builder.WebHost.UseUrls(url = DefaultUrl);
            builder.WebHost.ConfigureKestrel(o => o.Limits.MaxRequestBodySize = 200 * 1024 * 1024);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var store = new Store(Content.Load(), url.Split(';')[0].TrimEnd('/') + "/");
            builder.Services.AddSingleton(store);
            var app = builder.Build();

            // Anonymous calls
            Post<LoginRequest>(app, "Account/LoginWithEmail", (u, r) => store.LoginWithEmail(r.Username ?? r.Email, r.HashedPassword), false);
            Post<LoginRequest>(app, "Account/LoginWithExternal", (u, r) => new ResponseToken { Error = (int)ELoginError.InvalidData }, false); // sign-in stand-in: always refused
            Post<RequestRegister>(app, "User/RegisterEmailUser", (u, r) => store.Register(r), false);
            Post<RequestResetPassword>(app, "User/ForgotPassword", (u, r) => store.ForgotPassword(r), false);
            Get(app, "User/GetUserGroupData", (u, q) => store.GetUserGroup(q["userGroupCode"]), false);
            Get(app, "Version/CheckVersion", (u, q) => store.CheckVersion(int.TryParse(q["clientType"], out var t) ? t : 0), false);
            app.MapGet("Files/{id}", (string id) => { lock (store) return store.Files.TryGetValue(id, out var f) ? Results.Bytes(f.Data, f.Type) : Results.NotFound(); });

            // Signed-in user
            Post<RequestLogin>(app, "User/Login", (u, r) => store.Login(u, r));
            Post<object>(app, "User/DeleteUserProfile", (u, r) => store.DeleteUserProfile(u));
            Get(app, "Content/GetApplicationContent", (u, q) => store.ApplicationContent());
            Get(app, "Lesson/GetLessonDefinition", (u, q) => store.GetLessonDefinition(q["LessonDefinitionId"]));
            Get(app, "Lesson/GetLessonVersion", (u, q) => store.GetLessonVersion(u, q["LessonVersionId"]));
            Post<RequestSkipLesson>(app, "Lesson/SkipLesson", (u, r) => store.SkipLesson(u, r.LessonDefinitionId));
            Post<RequestCompleteLesson>(app, "Lesson/CompleteLesson", (u, r) => store.CompleteLesson(u, r.LessonDefinitionId));
            Get(app, "course/GetCourseData", (u, q) => store.GetCourseData(q["CourseId"]));
            Post<RequestOpenCourseWithAccessCode>(app, "course/OpenCourseWithAccessCode", (u, r) => store.OpenCourseWithAccessCode(u, r));
            Post<RequestReplacePeer>(app, "Peer/ReplacePeer", (u, r) => store.ReplacePeer(u, r));
            Post<RequestVerifyAppleReceipt>(app, "Purchase/VerifyAppleReceipt", (u, r) => new ResponseBasic { Error = -1 }); // billing stand-in: never paid
            Post<RequestSetReminder>(app, "Reminder/SetReminder", (u, r) => store.SetReminder(u, r));
            Post<RequestReportLessonStatistics>(app, "Statistics/ReportLessonStatistics", (u, r) => store.ReportLessonStatistics(u, r));
            Multipart<Question>(app, "UserQuestion/PostUserQuestion", (u, r, parts, url) => store.PostUserQuestion(u, r, parts, url));
            Multipart<RequestPublishUserProject>(app, "UserProject/PublishUserProjectImageMultipart", (u, r, parts, url) => store.Publish(u, r, parts, false, url));
            Multipart<RequestPublishUserProject>(app, "UserProject/PublishUserProjectVideoMultipart", (u, r, parts, url) => store.Publish(u, r, parts, true, url));
            Post<RequestRemoveUserProject>(app, "UserProject/RemoveUserProjectResource", (u, r) => store.RemoveUserProjectResource(u, r));
            Get(app, "UserProject/GetUserProject", (u, q) => store.GetUserProject(q["UserProjectId"]));
            Get(app, "UserProject/GetUserProjects", (u, q) => store.GetUserProjects(u));
            Get(app, "UserProject/GetUserPeersProjects", (u, q) => store.GetUserPeersProjects(u));
            Get(app, "UserProject/GetCreativeProjects", (u, q) => store.GetCreativeProjects(q["lessondefinitionid"]));
            Get(app, "UserProject/GetStarProjects", (u, q) => store.GetStarProjects(q["lessondefinitionid"]));
            Post<RequestAddUserProjectComment>(app, "Comment/AddUserProjectComment", (u, r) => store.AddUserProjectComment(u, r));
            return app;
        }

        /// <summary>Account/LoginWithEmail body: Belnenor.DataApi.Server sends Username, Belnenor.ServerApi's older copy sends email.</summary>
        class LoginRequest
        {
            public string Username { get; set; }
            public string Email { get; set; }
            public string HashedPassword { get; set; }
        }

        static IResult Answer(HttpContext c, bool auth, Func<Account, object> work)
        {
            var store = c.RequestServices.GetRequiredService<Store>();
            lock (store)
            {
                var user = store.UserByToken(c.Request.Headers.Authorization);
                if (auth && user == null) return Results.StatusCode(StatusCodes.Status401Unauthorized);
                return Results.Text(JsonConvert.SerializeObject(work(user)), "application/json");
            }
        }

        static void Get(WebApplication app, string path, Func<Account, IQueryCollection, object> work, bool auth = true) =>
            app.MapGet(path, (HttpContext c) => Answer(c, auth, u => work(u, c.Request.Query)));

        static void Post<T>(WebApplication app, string path, Func<Account, T, object> work, bool auth = true) =>
            app.MapPost(path, async (HttpContext c) =>
            {
                var body = JsonConvert.DeserializeObject<T>(await new StreamReader(c.Request.Body).ReadToEndAsync());
                return Answer(c, auth, u => work(u, body));
            });

        /// <summary>Unnamed parts in the order ServerRequest sends them: the JSON request, the data, then the extra data if any.</summary>
        static void Multipart<T>(WebApplication app, string path, Func<Account, T, List<byte[]>, string, object> work) =>
            app.MapPost(path, async (HttpContext c) =>
            {
                var boundary = HeaderUtilities.RemoveQuotes(MediaTypeHeaderValue.Parse(c.Request.ContentType).Boundary).Value;
                var reader = new MultipartReader(boundary, c.Request.Body) { BodyLengthLimit = null };
                var parts = new List<byte[]>();
                for (var section = await reader.ReadNextSectionAsync(); section != null; section = await reader.ReadNextSectionAsync())
                {
                    var data = new MemoryStream();
                    await section.Body.CopyToAsync(data);
                    parts.Add(data.ToArray());
                }
                var request = JsonConvert.DeserializeObject<T>(System.Text.Encoding.UTF8.GetString(parts[0]));
                var baseUrl = c.Request.Scheme + "://" + c.Request.Host + "/";
                return Answer(c, true, u => work(u, request, parts, baseUrl));
            });
    }
}
