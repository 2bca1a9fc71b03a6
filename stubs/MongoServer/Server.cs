// Stand-in for a MongoDB server (none can be had on these machines): a small server on MongoDB's
// wire protocol that answers the commands MongoDB.Driver sends for the tags job, and keeps each
// collection as a JSON array (extended JSON) in <dbpath>/<database>.<collection>.json.
// Start: dotnet run --project stubs/MongoServer -- --port 27017 --dbpath DIR
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;

namespace MongoServer
{
    public class Server
    {
        private const int OpReply = 1, OpQuery = 2004, OpMsg = 2013;

        private readonly string _dbPath;

        private readonly TcpListener _listener;

        /// <summary>
        /// Collections by "database.collection". Stored documents are replaced, never changed, so
        /// a reply can be written after the lock is left.
        /// </summary>
        private readonly Dictionary<string, List<BsonDocument>> _collections = new Dictionary<string, List<BsonDocument>>();

        public static void Main(string[] args)
        {
            var port = int.Parse(Argument(args, "--port", "27017"));
            new Server(port, Argument(args, "--dbpath", "data")).Start();
            Console.WriteLine($"listening on 127.0.0.1:{port}");
            Thread.Sleep(Timeout.Infinite);
        }

        private static string Argument(string[] args, string name, string fallback)
        {
            var i = Array.IndexOf(args, name);
            return i >= 0 ? args[i + 1] : fallback;
        }

        public Server(int port, string dbPath)
        {
            _dbPath = Directory.CreateDirectory(dbPath).FullName;
            foreach (var file in Directory.GetFiles(_dbPath, "*.json"))
                _collections[Path.GetFileNameWithoutExtension(file)] = BsonSerializer
                    .Deserialize<BsonArray>(File.ReadAllText(file)).Select(d => d.AsBsonDocument).ToList();
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var client = await _listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => Serve(client));
                }
            });
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new BinaryReader(stream);
                var writer = new BinaryWriter(stream);
                try
                {
                    while (true)
                    {
                        var length = reader.ReadInt32();
                        var requestId = reader.ReadInt32();
                        reader.ReadInt32();
                        var opCode = reader.ReadInt32();
                        var body = reader.ReadBytes(length - 16);
                        var reply = opCode == OpQuery ? Query(body) : Message(body);
                        writer.Write(16 + reply.Length);
                        writer.Write(0);
                        writer.Write(requestId);
                        writer.Write(opCode == OpQuery ? OpReply : OpMsg);
                        writer.Write(reply);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// OP_QUERY (the handshake): flags, collection name, skip, count, then the command.
        /// </summary>
        private byte[] Query(byte[] body)
        {
            var command = Read(body, Array.IndexOf(body, (byte)0, 4) + 9);
            var output = new MemoryStream();
            var writer = new BinaryWriter(output);
            writer.Write(0);
            writer.Write(0L);
            writer.Write(0);
            writer.Write(1);
            writer.Write(Run(command).ToBson());
            return output.ToArray();
        }

        /// <summary>
        /// OP_MSG: flags, a kind-0 section holding the command, and kind-1 document sequences,
        /// which are added to the command under their names.
        /// </summary>
        private byte[] Message(byte[] body)
        {
            var end = body.Length - ((BitConverter.ToInt32(body, 0) & 1) != 0 ? 4 : 0);
            var command = new BsonDocument();
            var sequences = new BsonDocument();
            for (var position = 4; position < end;)
            {
                var kind = body[position++];
                var size = BitConverter.ToInt32(body, position);
                if (kind == 0)
                    command = Read(body, position);
                else
                {
                    var nameEnd = Array.IndexOf(body, (byte)0, position + 4);
                    var documents = new BsonArray();
                    for (var p = nameEnd + 1; p < position + size; p += BitConverter.ToInt32(body, p))
                        documents.Add(Read(body, p));
                    sequences[Encoding.UTF8.GetString(body, position + 4, nameEnd - position - 4)] = documents;
                }
                position += size;
            }
            var output = new MemoryStream();
            var writer = new BinaryWriter(output);
            writer.Write(0);
            writer.Write((byte)0);
            writer.Write(Run(command.Merge(sequences)).ToBson());
            return output.ToArray();
        }

        private static BsonDocument Read(byte[] bytes, int position)
        {
            return BsonSerializer.Deserialize<BsonDocument>(
                new MemoryStream(bytes, position, BitConverter.ToInt32(bytes, position)));
        }

        private BsonDocument Run(BsonDocument command)
        {
            var name = command.GetElement(0).Name;
            var ns = $"{command.GetValue("$db", "admin")}.{command[0]}";
            try
            {
                lock (_collections)
                {
                    switch (name.ToLowerInvariant())
                    {
                        case "ismaster":
                        case "hello":
                            return new BsonDocument
                            {
                                { "ismaster", true }, { "helloOk", true }, { "maxBsonObjectSize", 16777216 },
                                { "maxMessageSizeBytes", 48000000 }, { "maxWriteBatchSize", 100000 },
                                { "localTime", DateTime.UtcNow }, { "minWireVersion", 0 }, { "maxWireVersion", 17 },
                                { "ok", 1 }
                            };
                        case "getlasterror":
                        case "ping":
                        case "endsessions":
                            return new BsonDocument("ok", 1);
                        case "insert":
                            return Insert(ns, command["documents"].AsBsonArray);
                        case "find":
                            var filter = command.GetValue("filter", new BsonDocument()).AsBsonDocument;
                            var found = Collection(ns).Where(d => Matches(d, filter));
                            var limit = command.GetValue("limit", 0).ToInt32();
                            // Unlike MongoDB, find here reads only filter and limit, ignoring
                            // sort, skip and projection. It also returns every match in the first
                            // batch with cursor id 0, where MongoDB would batch large results and
                            // hand out a cursor for getMore, a command this stub does not know.
                            return Cursor(ns, limit > 0 ? found.Take(limit) : found);
                        case "aggregate":
                            // Only $match stages run here; MongoDB's other pipeline stages, such
                            // as $project or $group, are answered with ok 0.
                            return Cursor(ns, command["pipeline"].AsBsonArray.Aggregate(Collection(ns).AsEnumerable(),
                                (documents, stage) => stage.AsBsonDocument.GetElement(0).Name == "$match"
                                    ? documents.Where(d => Matches(d, stage[0].AsBsonDocument)).ToList()
                                    : throw new NotSupportedException($"unsupported stage: '{stage.AsBsonDocument.GetElement(0).Name}'")));
                        case "update":
                            return Update(ns, command["updates"].AsBsonArray);
                        default:
                            throw new NotSupportedException($"no such command: '{name}'");
                    }
                }
            }
            catch (NotSupportedException e)
            {
                return new BsonDocument { { "ok", 0 }, { "errmsg", e.Message } };
            }
        }

        private List<BsonDocument> Collection(string ns)
        {
            if (!_collections.ContainsKey(ns)) _collections[ns] = new List<BsonDocument>();
            return _collections[ns];
        }

        private static BsonDocument Cursor(string ns, IEnumerable<BsonDocument> documents)
        {
            return new BsonDocument
            {
                { "cursor", new BsonDocument { { "id", 0L }, { "ns", ns }, { "firstBatch", new BsonArray(documents) } } },
                { "ok", 1 }
            };
        }

        private BsonDocument Insert(string ns, BsonArray documents)
        {
            foreach (BsonDocument document in documents)
            {
                // Unlike MongoDB, which rejects a duplicate _id with a duplicate key error, the
                // stub stores a second document with the same _id.
                if (!document.Contains("_id")) document.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
                Collection(ns).Add(document);
            }
            Save(ns);
            return new BsonDocument { { "n", documents.Count }, { "ok", 1 } };
        }

        /// <summary>
        /// Replaces the first document that each q matches by its u, keeping the stored _id.
        /// </summary>
        private BsonDocument Update(string ns, BsonArray updates)
        {
            var n = 0;
            var collection = Collection(ns);
            foreach (BsonDocument update in updates)
            {
                var replacement = update["u"].AsBsonDocument;
                var option = replacement.Names.FirstOrDefault(k => k.StartsWith("$"))
                             ?? (update.GetValue("upsert", false).ToBoolean() ? "upsert" : null);
                // Only whole-document replacement is done: update operators such as $set, and
                // upsert, which MongoDB supports, are refused with ok 0.
                if (option != null) throw new NotSupportedException($"unsupported update operator: '{option}'");
                var i = collection.FindIndex(d => Matches(d, update["q"].AsBsonDocument));
                if (i < 0) continue;
                collection[i] = new BsonDocument("_id", collection[i]["_id"]).Merge(replacement);
                n++;
            }
            if (n > 0) Save(ns);
            return new BsonDocument { { "n", n }, { "nModified", n }, { "ok", 1 } };
        }

        private void Save(string ns)
        {
            File.WriteAllText(Path.Combine(_dbPath, ns + ".json"), new BsonArray(Collection(ns))
                .ToJson(new JsonWriterSettings { Indent = true, OutputMode = JsonOutputMode.RelaxedExtendedJson }));
        }

        /// <summary>
        /// Equality on a field or dotted path (a value in an array counts as equal), and $elemMatch.
        /// </summary>
        private static bool Matches(BsonDocument document, BsonDocument filter)
        {
            return filter.All(element =>
            {
                // Only equality and $elemMatch are known; MongoDB's other query operators, like
                // $gt, $in or $or, raise an error here (ok 0 once a document is compared) instead
                // of filtering.
                if (element.Name.StartsWith("$")) throw new NotSupportedException($"unsupported operator: '{element.Name}'");
                var values = Values(document, element.Name.Split('.')).ToList();
                if (element.Value is BsonDocument condition && condition.ElementCount > 0 && condition.GetElement(0).Name.StartsWith("$"))
                    return condition.All(c => c.Name == "$elemMatch"
                        ? values.Any(v => v is BsonArray array && array.Any(x => x is BsonDocument d && Matches(d, c.Value.AsBsonDocument)))
                        : throw new NotSupportedException($"unsupported operator: '{c.Name}'"));
                return values.Any(v => v.Equals(element.Value) || v is BsonArray array && array.Contains(element.Value));
            });
        }

        /// <summary>
        /// The values at a path, going through the arrays of documents met on the way.
        /// </summary>
        private static IEnumerable<BsonValue> Values(BsonValue value, IEnumerable<string> path)
        {
            if (!path.Any()) return new[] { value };
            if (value is BsonArray array) return array.SelectMany(v => Values(v, path));
            return value is BsonDocument document && document.TryGetValue(path.First(), out var next)
                ? Values(next, path.Skip(1))
                : Enumerable.Empty<BsonValue>();
        }
    }
}
