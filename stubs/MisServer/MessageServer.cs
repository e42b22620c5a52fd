// Stand-in for the message server of this messenger: a TCP listener keeping one connection per logged-in user
// (known from its "online|name|user|time||" line); it answers "online|" lines, relays "sendmsg|from|to|||" to the
// connection of "to", and "sendmeeting|from|meetingid|user1@user2||" to those users.
// Lines are UTF-8 text ended by a line break ("\r\n" from the client, "\n" back), as FormMain's SendString and ReadCallback frame them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MisServer
{
    class MessageServer
    {
        Store db;

        public MessageServer(Store db)
        {
            this.db = db;
        }

        public void Start(string address, int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Parse(address), port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            EndPoint from = client.Client.RemoteEndPoint;   // read once: after the peer has reset the link it throws
            string user = null;
            try
            {
                StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim() == "") continue;
                    Console.WriteLine("tcp {0}: {1}", from, line);
                    string[] f = line.Split('|');
                    lock (db)
                    {
                        if (f[0] == "online" && f.Length > 2 && db.GetUser(f[2]) != null)
                        {
                            if (user != f[2]) Drop(user, stream);
                            user = f[2];
                            db.Online[user] = stream;
                            Send(stream, line);
                        }
                        else if (f[0] == "offline")
                        {
                            Drop(user, stream);
                            user = null;
                        }
                        else if (f[0] == "sendmsg" && f.Length > 2)
                        {
                            Relay(new[] { f[2] }, line);
                        }
                        else if (f[0] == "sendmeeting" && f.Length > 3)
                        {
                            Relay(f[3].Split('@'), line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("tcp: " + ex.Message);
            }
            lock (db) Drop(user, stream);
            client.Close();
        }

        void Drop(string user, NetworkStream stream)
        {
            if (user != null && db.Online.ContainsKey(user) && db.Online[user] == stream) db.Online.Remove(user);
        }

        void Relay(IEnumerable<string> users, string line)
        {
            foreach (string u in users)
            {
                if (db.Online.ContainsKey(u)) Send(db.Online[u], line);
            }
        }

        static void Send(NetworkStream stream, string line)
        {
            try
            {
                byte[] b = Encoding.UTF8.GetBytes(line + "\n");
                stream.Write(b, 0, b.Length);
            }
            catch (Exception ex)
            {
                Console.WriteLine("tcp send: " + ex.Message);
            }
        }
    }
}
