// Stand-in for the office web server of this messenger (the site at http://MISIP/mis/...): answers every data URL
// the client reads or posts, in the format the client parses, from the stored users, meetings, messages and files;
// serves uploaded files under /files/... (and head pictures under /Files/user_pic/...); any other URL (pages only a
// WebBrowser shows) gets a plain HTML page naming the page and its query. Licence: always "not licensed".
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace MisServer
{
    class WebServer
    {
        Store db;
        HttpListener listener = new HttpListener();

        public WebServer(Store db)
        {
            this.db = db;
        }

        public void Start(string address, int port)
        {
            listener.Prefixes.Add("http://" + address + ":" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext ctx = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(o => Handle(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        void Handle(HttpListenerContext ctx)
        {
            try
            {
                string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
                byte[] body;
                using (MemoryStream ms = new MemoryStream())
                {
                    ctx.Request.InputStream.CopyTo(ms);
                    body = ms.ToArray();
                }
                if (path.StartsWith("/files/", StringComparison.OrdinalIgnoreCase))
                {
                    ServeFile(ctx, path.Substring(7));
                    return;
                }
                string raw = ctx.Request.RawUrl;
                NameValueCollection q = HttpUtility.ParseQueryString(raw.IndexOf('?') < 0 ? "" : raw.Substring(raw.IndexOf('?') + 1), Encoding.UTF8);
                string type = ctx.Request.ContentType ?? "";
                if (type.StartsWith("application/x-www-form-urlencoded"))
                {
                    //the client encodes posted text as GB2312
                    q.Add(HttpUtility.ParseQueryString(Encoding.ASCII.GetString(body), Encoding.GetEncoding("GB2312")));
                }
                string page = path.Substring(path.LastIndexOf('/') + 1).ToLowerInvariant();
                string answer;
                ctx.Response.ContentType = "text/plain; charset=utf-8";
                lock (db)
                {
                    answer = page == "receive_file.aspx" ? ReceiveFile(ctx, type, body) : Answer(page, q, ctx);
                    if (answer == null)
                    {
                        answer = Page(path, q);
                        ctx.Response.ContentType = "text/html; charset=utf-8";
                    }
                }
                Console.WriteLine("{0} {1} -> {2}", ctx.Request.HttpMethod, raw, answer.Length > 120 ? answer.Substring(0, 120) + "..." : answer);
                Write(ctx, Encoding.UTF8.GetBytes(answer));
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex);
                try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
            }
        }

        static void Write(HttpListenerContext ctx, byte[] bytes)
        {
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>The answer of a data URL, or null for a page only a WebBrowser shows.</summary>
        string Answer(string page, NameValueCollection q, HttpListenerContext ctx)
        {
            string me = q["tokenusername"];
            User u = db.GetUser(me);
            Meeting mt = db.GetMeeting(q["meeting_id"]);
            switch (page)
            {
                case "csharp_user_login.aspx": // login_ok|姓名|部门|人员编号|可上传文件类型|授权|今日首次登录时间
                    u = db.GetUser(q["username"]);
                    if (u == null || Sha1(u.Password) != q["password"])
                    {
                        return "login_error|用户名或密码错误";
                    }
                    u.CpuSn = q["hardware"] ?? "";
                    u.Ip = ctx.Request.RemoteEndPoint.Address.ToString();
                    if (u.FirstLoginToday.Date != DateTime.Today)
                    {
                        u.FirstLoginToday = DateTime.Now;
                        db.SaveLogins();
                    }
                    return "login_ok|" + u.Name + "|" + u.Dept + "|" + u.InnerId + "||not_licensed|" + u.FirstLoginToday.ToString("yyyy-MM-dd HH:mm:ss");
                case "get_user_cpu_sn.aspx": // the machine the user last logged in from
                    u = db.GetUser(q["username"]);
                    return u != null && Sha1(u.Password) == q["password"] ? u.CpuSn : "";
                case "get_username_sendmsginf.aspx": // sendmsg|姓名|人员编号|部门|IP|提示音文件|
                    u = db.GetUser(q["username"]);
                    return u == null ? "" : Enc("sendmsg|" + u.Name + "|" + u.InnerId + "|" + u.Dept + "|" + u.Ip + "||");
                case "get_qq.asp": // QQ号|是否常用联系人|
                    User other = db.GetUser(q["username"]);
                    return other == null ? "" : other.QQ + "|" + (u != null && u.Favorites.Contains(other.UserName) ? "1" : "0") + "|";
                case "save_msg_favorite.aspx":
                    string who = q["act_username"];
                    if (u == null || db.GetUser(who) == null) return "save_error";
                    if (q["act_flag"] == "del_favorite")
                    {
                        u.Favorites.Remove(who);
                        return "save_sucess";
                    }
                    if (u.Favorites.Contains(who)) return "already_exist";
                    if (u.Favorites.Count >= 50) return "over_users_limited";
                    u.Favorites.Add(who);
                    return "save_sucess";
                case "save_chat_msg.aspx":
                    if (u == null || db.GetUser(q["sendname"]) == null) return "send_error";
                    Msg m = db.Add(new Msg { From = me, To = q["sendname"], Content = q["send_msg_content"] ?? "" });
                    m.UnreadBy.Add(m.To);
                    return "send_sucess";
                case "save_chat_msg_p2p_file.aspx": // a P2P file received from sendname: kept in the history as read
                    if (u == null || db.GetUser(q["sendname"]) == null) return "send_error";
                    db.Add(new Msg { From = q["sendname"], To = me, Content = q["send_msg_content"] ?? "" });
                    return "send_sucess";
                case "save_chat_meeting.aspx":
                    if (u == null || mt == null || mt.State == "4" || !mt.Members.Contains(me)) return "send_error";
                    m = db.Add(new Msg { From = me, MeetingId = mt.Id, Content = q["send_msg_content"] ?? "", UniqueCode = q["unique_code"] ?? "" });
                    m.UnreadBy.UnionWith(mt.Members.Where(x => x != me));
                    return "send_sucess";
                case "get_unread_msg_content.aspx":
                    return Unread(db.Msgs.Where(x => x.MeetingId == "" && x.From == q["sendname"] && x.To == me), me, ChatRecord);
                case "get_unread_meeting_content.aspx":
                    return mt == null ? "" : Unread(db.Msgs.Where(x => x.MeetingId == mt.Id), me, MeetingRecord);
                case "get_10read_msg_content.aspx":
                    string peer = q["sendname"];
                    return TenRead(db.Msgs.Where(x => x.MeetingId == "" && ((x.From == me && x.To == peer) || (x.From == peer && x.To == me))), me, q["maxid"], ChatRecord);
                case "get_10read_meeting_content.aspx":
                    return mt == null ? "" : TenRead(db.Msgs.Where(x => x.MeetingId == mt.Id), me, q["maxid"], MeetingRecord);
                case "get_new_msg_num.aspx": // 有新消息的用户(,分隔)|有新消息的群(,分隔)|新邮件数|新通知数| (no mail or notices are kept)
                    List<Msg> unread = db.Msgs.Where(x => x.UnreadBy.Contains(me ?? "")).ToList();
                    return Enc(string.Join(",", unread.Where(x => x.MeetingId == "").Select(x => x.From).Distinct()) + "|" + string.Join(",", unread.Where(x => x.MeetingId != "").Select(x => x.MeetingId).Distinct()) + "|0|0|");
                case "get_meeting_username.aspx": // 主持人|状态|成员账号(@分隔)|成员姓名(@分隔)|
                    if (mt == null) return "";
                    return Enc(mt.Mainer + "|" + mt.State + "|" + string.Join("@", mt.Members) + "|" + string.Join("@", mt.Members.Select(x => db.GetUser(x) == null ? x : db.GetUser(x).Name)) + "|");
                case "save_meeting_action.aspx":
                    return MeetingAction(q["act_flag"], mt, me);
                case "del_msg.aspx":
                    m = db.Msgs.FirstOrDefault(x => x.Id.ToString() == q["msgid"] || (x.UniqueCode != "" && x.UniqueCode == q["msgid"]));
                    if (m == null || (m.From != me && (db.GetMeeting(m.MeetingId) == null || db.GetMeeting(m.MeetingId).Mainer != me))) return "save_error";
                    db.Msgs.Remove(m);
                    return "del_sucess";
            }
            return null;
        }

        static string Sha1(string s)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return string.Concat(sha1.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
            }
        }

        static string Enc(string s)
        {
            return HttpUtility.UrlEncode(s, Encoding.UTF8);
        }

        string ChatRecord(Msg m)
        {
            return m.From + "$:$" + m.Time.ToString("yyyy-MM-dd HH:mm:ss") + "$:$" + m.Content + "$:$" + m.Id;
        }

        string MeetingRecord(Msg m)
        {
            User u = db.GetUser(m.From);
            return m.From + "$-$" + (u == null ? m.From : u.Name) + "$-$" + (u == null ? "" : u.InnerId) + "$:$" + m.Time.ToString("yyyy-MM-dd HH:mm:ss") + "$:$" + m.Content + "$:$" + m.Id;
        }

        // Up to 10 unread messages for this reader, oldest first, then marked read; a "1" record says more are waiting.
        static string Unread(IEnumerable<Msg> msgs, string me, Func<Msg, string> record)
        {
            List<Msg> list = msgs.Where(x => x.UnreadBy.Contains(me)).OrderBy(x => x.Id).ToList();
            StringBuilder sb = new StringBuilder();
            foreach (Msg m in list.Take(10))
            {
                m.UnreadBy.Remove(me);
                sb.Append(record(m)).Append("$|$");
            }
            if (list.Count > 10) sb.Append("1$|$");
            return Enc(sb.ToString());
        }

        // The last 10 read messages (oldest first); with maxid the 10 before it, newest first, as the client prepends them.
        static string TenRead(IEnumerable<Msg> msgs, string me, string maxid, Func<Msg, string> record)
        {
            int max;
            bool before = int.TryParse(maxid, out max);
            List<Msg> list = msgs.Where(x => !x.UnreadBy.Contains(me) && (!before || x.Id < max)).OrderByDescending(x => x.Id).Take(10).ToList();
            if (!before) list.Reverse();
            StringBuilder sb = new StringBuilder();
            foreach (Msg m in list) sb.Append(record(m)).Append("$|$");
            return Enc(sb.ToString());
        }

        // act_username is always the caller: del_user takes the caller out of the meeting, the rest are the mainer's
        string MeetingAction(string act, Meeting mt, string me)
        {
            if (mt == null || db.GetUser(me) == null) return "save_error";
            if (act == "del_user") return me != mt.Mainer && mt.Members.Remove(me) ? "save_sucess" : "save_error";
            if (me != mt.Mainer) return "save_error";
            if (act == "stop_meeting") mt.State = "4";
            else if (act == "enable_meeting") mt.State = "0";
            else if (act == "dismiss_meeting")
            {
                db.Meetings.Remove(mt.Id);
                db.Msgs.RemoveAll(x => x.MeetingId == mt.Id);
            }
            else return "save_error";
            return "save_sucess";
        }

        // receive_file.aspx: one multipart part whose filename is "UrlEncode(\path\name)|user|hardware|sort|to|||"
        string ReceiveFile(HttpListenerContext ctx, string type, byte[] body)
        {
            string boundary = "--" + type.Substring(type.IndexOf("boundary=") + 9).Trim('"');
            int head = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0, false);
            int end = IndexOf(body, Encoding.ASCII.GetBytes("\r\n" + boundary), head, true);
            if (head < 0 || end < 0) return Enc("文件数据不完整");
            Match match = Regex.Match(Encoding.UTF8.GetString(body, 0, head), "filename=\"([^\"]*)\"");
            string[] parts = match.Groups[1].Value.Split('|');
            string rel = HttpUtility.UrlDecode(parts[0], Encoding.UTF8).Replace('\\', '/').Trim('/');
            if (parts.Length < 5 || db.GetUser(parts[1]) == null || rel == "" || rel.Split('/').Contains("..")) return Enc("上传参数错误");
            string file = Path.Combine(db.Dir, "files", rel);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream fs = File.Create(file))
            {
                fs.Write(body, head + 4, end - head - 4);
            }
            //a file sent to one person becomes a chat message linking it
            if (parts[3] == "msg" && db.GetUser(parts[4]) != null)
            {
                string name = Path.GetFileName(rel);
                string link = "发送文件：<br>1、<a href=\"http://" + ctx.Request.Url.Authority + "/files/" + rel + "\" target=\"_blank\">" + name + "</a>";
                db.Add(new Msg { From = parts[1], To = parts[4], Content = link.Replace("&", "&amp;").Replace("'", "&#39;") }).UnreadBy.Add(parts[4]);
            }
            return "Success";
        }

        static int IndexOf(byte[] data, byte[] find, int start, bool last)
        {
            for (int k = 0; k <= data.Length - find.Length - start; k++)
            {
                int i = last ? data.Length - find.Length - k : start + k;
                int j = 0;
                while (j < find.Length && data[i + j] == find[j]) j++;
                if (j == find.Length) return i;
            }
            return -1;
        }

        void ServeFile(HttpListenerContext ctx, string rel)
        {
            string file = Path.Combine(db.Dir, "files", rel);
            if (rel.Split('/', '\\').Contains("..") || !File.Exists(file))
            {
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
                return;
            }
            Write(ctx, File.ReadAllBytes(file));
        }

        // A page only a WebBrowser shows: its name and query, and the elements the client reads from it by id.
        string Page(string path, NameValueCollection q)
        {
            StringBuilder sb = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + HttpUtility.HtmlEncode(path) + "</title></head><body>");
            sb.Append("<h3>" + HttpUtility.HtmlEncode(path) + "</h3><ul>");
            foreach (string k in q.AllKeys) sb.Append("<li>" + HttpUtility.HtmlEncode(k + " = " + q[k]) + "</li>");
            sb.Append("</ul>");
            if (path.EndsWith("csharp_show_msg.asp")) sb.Append("<div id=\"msg_list\"></div>");
            if (path.EndsWith("csharp_send_msg.asp")) sb.Append("<div id=\"msg_input\" contenteditable=\"true\"></div>");
            Meeting mt = db.GetMeeting(q["meeting_id"]);
            if (path.EndsWith("csharp_meeting_user_list.asp") && mt != null)
            {
                foreach (string x in mt.Members) sb.Append("<div>" + HttpUtility.HtmlEncode(x + (db.Online.ContainsKey(x) ? " (在线)" : "")) + "</div>");
                sb.Append("<input type=\"hidden\" id=\"online_users\" value=\"" + mt.Members.Count(x => db.Online.ContainsKey(x)) + "\"><input type=\"hidden\" id=\"total_users\" value=\"" + mt.Members.Count + "\">");
            }
            return sb.Append("</body></html>").ToString();
        }
    }
}
