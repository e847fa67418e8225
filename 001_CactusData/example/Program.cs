/*
 * Runs one scenario against a SQLite database file named by the first argument. It recreates the
 * schema from the Cactus mapping, then drives the follow, group and feed repositories through a
 * single session and transaction. Two users are saved, one follow request is sent and accepted,
 * and a group gets a post, an answer and a vote. Followers, posts with their answers, and one
 * user's feeds are then printed.
 */
using System;
using System.Linq;
using Cactus.Data.Mappings;
using Cactus.Data.Model;
using Cactus.Data.Repositories.Classes;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Driver;
using NHibernate.Tool.hbm2ddl;

// Only the database file path is read; without it the program prints usage and exits with code 1
// before touching any database.
if (args.Length < 1)
{
    Console.Error.WriteLine("usage: <database file>");
    return 1;
}

var configuration = new Configuration();
configuration.DataBaseIntegration(db =>
{
    db.Driver<SQLite20Driver>();
    db.Dialect<SQLiteDialect>();
    db.ConnectionString = $"Data Source={args[0]}";
});
configuration.AddCactusMapping();
// Create(false, true) drops and recreates every mapped table without printing the script, so each
// run starts on an empty database.
new SchemaExport(configuration).Create(false, true);

using var factory = configuration.BuildSessionFactory();
using var session = factory.OpenSession();
using var transaction = session.BeginTransaction();

var follows = new FollowRepository();
var groups = new GroupsRepository();
var feeds = new FeedRepository();

var alice = new User { Id = Guid.NewGuid(), UserName = "alice", Name = "Alice" };
var bob = new User { Id = Guid.NewGuid(), UserName = "bob", Name = "Bob" };
session.Save(alice);
session.Save(bob);

// The followed name comes first, so this asks for alice to follow bob, and GetFollowRequests(bob)
// finds it as the only pending request.
follows.SendFollowRequest(session, "bob", "alice");
var request = follows.GetFollowRequests(session, bob).Single();
// The string overload takes the request Id as the Base64 text of Guid.ToByteArray, the form
// Base64ToGuid reads back.
follows.RespondFollowRequest(session, bob, Convert.ToBase64String(request.Id.ToByteArray()), true);

var group = groups.CreateGroup(session, "Cooking", "Recipes and questions", bob, false);
groups.JoinGroup(session, bob, group);
groups.JoinGroup(session, alice, group);
var post = groups.CreateGroupPost(session, alice, group, "Rice", "How long does rice boil?");
groups.CreateGroupPostAnswer(session, bob, post, "About twenty minutes.");
var answer = groups.GetGroupPostAnswers(session, post).Single();
groups.VotePostAnswer(session, alice, answer, true);

Console.WriteLine("Followers of bob: " + string.Join(", ", follows.GetFollowers(session, bob).Select(u => u.UserName)));
foreach (var p in groups.GetAllGroupPosts(session, group, Convert.ToBase64String(group.Id.ToByteArray())))
{
    Console.WriteLine($"Post in {group.Name}: {p.Title} by {p.WhoAsked.UserName}, {p.NumberOfAnswers} answer(s)");
    foreach (var a in groups.GetGroupPostAnswers(session, p))
    {
        Console.WriteLine($"  Answer by {a.WhoAnswered.UserName}: {a.Description} (+{a.UpVotes} -{a.DownVotes})");
    }
}
foreach (var e in feeds.GetGroupPostFeeds(session, alice))
{
    Console.WriteLine($"Feed of alice: {e.EventType} in {e.Group.Name}: {e.EventString}");
}
foreach (var e in feeds.GetGroupPostAnswerFeeds(session, alice))
{
    Console.WriteLine($"Feed of alice: answer by {e.User.UserName} on {e.GroupPost.Title}: {e.EventString}");
}

// The repositories' writes become durable only here; the early return or an exception skips the
// commit.
transaction.Commit();
return 0;
