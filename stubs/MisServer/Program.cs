// Stand-in for the office web server (the data URLs under http://MISIP/mis/...) and the message server
// (the TCP link carrying "online|...", "sendmsg|...", "sendmeeting|..." lines) of this messenger.
// This file: the start and the stored data (users and meetings read from DATA_DIR, messages kept in memory,
// uploaded files under DATA_DIR/files, each user's first login of the day in DATA_DIR/logins.txt).
// Usage: mono MisServer.exe HTTP_PORT TCP_PORT DATA_DIR [ADDRESS]   (ADDRESS defaults to 127.0.0.1)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace MisServer
{
    class User
    {
        public string UserName, Password, Name, Dept, InnerId, QQ;
        public string CpuSn = "", Ip = "";
        public DateTime FirstLoginToday = DateTime.MinValue;
        public List<string> Favorites = new List<string>();
    }

    class Meeting
    {
        public string Id, Name, Mainer, State;
        public List<string> Members = new List<string>();
    }

    class Msg
    {
        public int Id;
        public string From, To = "", MeetingId = "", Content, UniqueCode = "";
        public DateTime Time = DateTime.Now;
        public HashSet<string> UnreadBy = new HashSet<string>();
    }

    /// <summary>All the server's data; callers lock it.</summary>
    class Store
    {
        public string Dir;
        public Dictionary<string, User> Users = new Dictionary<string, User>();
        public Dictionary<string, Meeting> Meetings = new Dictionary<string, Meeting>();
        public List<Msg> Msgs = new List<Msg>();
        public Dictionary<string, NetworkStream> Online = new Dictionary<string, NetworkStream>();
        int nextId = 1;

        // users.txt: username|password|name|dept|inner_id|qq|   meetings.txt: id|name|mainer|state|user1@user2|
        public Store(string dir)
        {
            Dir = dir;
            foreach (string[] f in Rows("users.txt"))
            {
                Users[f[0]] = new User { UserName = f[0], Password = f[1], Name = f[2], Dept = f[3], InnerId = f[4], QQ = f[5] };
            }
            foreach (string[] f in Rows("meetings.txt"))
            {
                Meeting m = new Meeting { Id = f[0], Name = f[1], Mainer = f[2], State = f[3] };
                m.Members.AddRange(f[4].Split(new[] { '@' }, StringSplitOptions.RemoveEmptyEntries));
                Meetings[m.Id] = m;
            }
            //logins.txt (written by the server): username|first login time today|, so a restart keeps the trial day
            if (File.Exists(Path.Combine(Dir, "logins.txt")))
            {
                foreach (string[] f in Rows("logins.txt").Where(f => GetUser(f[0]) != null)) GetUser(f[0]).FirstLoginToday = DateTime.Parse(f[1]);
            }
        }

        public void SaveLogins()
        {
            File.WriteAllLines(Path.Combine(Dir, "logins.txt"), Users.Values.Where(u => u.FirstLoginToday != DateTime.MinValue).Select(u => u.UserName + "|" + u.FirstLoginToday.ToString("yyyy-MM-dd HH:mm:ss") + "|"));
        }

        IEnumerable<string[]> Rows(string file)
        {
            return File.ReadAllLines(Path.Combine(Dir, file)).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split('|'));
        }

        public User GetUser(string name)
        {
            User u;
            return name != null && Users.TryGetValue(name, out u) ? u : null;
        }

        public Meeting GetMeeting(string id)
        {
            Meeting m;
            return id != null && Meetings.TryGetValue(id, out m) ? m : null;
        }

        public Msg Add(Msg m)
        {
            m.Id = nextId++;
            Msgs.Add(m);
            return m;
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: mono MisServer.exe HTTP_PORT TCP_PORT DATA_DIR [ADDRESS]");
                return;
            }
            string address = args.Length > 3 ? args[3] : "127.0.0.1";
            Store db = new Store(Path.GetFullPath(args[2]));
            new WebServer(db).Start(address, int.Parse(args[0]));
            new MessageServer(db).Start(address, int.Parse(args[1]));
            Console.WriteLine("MisServer: web http://{0}:{1}/ , message server {0}:{2}, data {3}", address, args[0], args[1], db.Dir);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
