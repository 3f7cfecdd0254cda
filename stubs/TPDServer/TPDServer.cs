/*
 * Stand-in for the carrier's two SOAP servers, which cannot be had here:
 *   - the TPD service (tpdService in 002_Tundra/src/Tundra/WebReference): time sync, building
 *     scans, planned and final pickups and deliveries, and customers by loop;
 *   - the TOD service (TODService in 002_Tundra/src/Tundra/WebTODReference): commissioning and
 *     program updates.
 *
 * Usage:  mono TPDServer.exe <port> <dataFolder> <updatesFolder>
 * It listens on http://127.0.0.1:<port>/ and answers any path; the driver program uses
 * http://127.0.0.1:<port>/tpd/ and http://127.0.0.1:<port>/tod/. The two services are told apart
 * by the element in the SOAP body, as the client proxies send them (SOAP 1.1, document/literal,
 * empty SOAPAction):
 *   - TPD operations are Wrapped: <soap:Body><Op><OpRequest>..</OpRequest></Op></soap:Body>, and the
 *     reply is <OpResponse><OpResponse>..</OpResponse></OpResponse>;
 *   - TOD operations are Bare: <soap:Body><OpRequest>..</OpRequest></soap:Body>, and the reply is
 *     <OpResponse>..</OpResponse>.
 * The reply uses the namespaces the request came in. The message classes are the client's own.
 * Anything else is answered with a SOAP fault.
 *
 * Data folder:
 *   keys.txt               one commissioned device a line: key, serial number, location, time (tabs)
 *   laststopid.txt         the last stop id handed out
 *   <Operation>/NNNNN.xml  every BuildingScan, PlannedPickup, FinalPickup, PlannedDelivery and
 *                          FinalDelivery request received, in order (stops with their stop id)
 * Updates folder:
 *   <app>_<major>.<minor>.<build>.<revision>.cab, e.g. TPD_1.2.3.4.cab; Update offers the newest
 *   one when its version, as major*1000000000 + minor*1000000 + build*1000 + revision, is above
 *   the version the device sends.
 *
 * It prints one line for each request: operation, location/loop or serial, result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Tundra.WebReference;
using Tundra.WebTODReference;

namespace TPDServer
{
    /// <summary>
    /// Requests are handled strictly one after another from Main's loop: Answer parses the
    /// envelope, Dispatch reads the request into the client's message class and calls the
    /// operation, and Envelope or Fault writes the reply. Operations other than Commission check
    /// the request's key against keys.txt through Refused or FindKey. Any exception becomes a SOAP
    /// fault, and Main closes every response.
    /// </summary>
    class Program
    {
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        const string NotCommissioned = "Device not commissioned";

        static string dataFolder;
        static string updatesFolder;
        static Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        static int Main(string[] args)
        {
            int port;
            if (args.Length != 3 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono TPDServer.exe <port> <dataFolder> <updatesFolder>");
                return 2;
            }
            dataFolder = Path.GetFullPath(args[1]);
            updatesFolder = Path.GetFullPath(args[2]);
            Directory.CreateDirectory(dataFolder);
            Directory.CreateDirectory(updatesFolder);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("TPDServer listening on http://127.0.0.1:" + port + "/ (tpd/ and tod/), data " + dataFolder + ", updates " + updatesFolder);

            // One request at a time: the files in the data folder need no locking.
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        class SoapFault : Exception
        {
            public SoapFault(string message) : base(message) { }
        }

        static void Answer(HttpListenerContext context)
        {
            byte[] reply;
            int status = 200;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(context.Request.InputStream);
                XmlElement body = FirstChild(FirstChild(doc.DocumentElement, "Body", SoapNs), null, null);
                if (doc.DocumentElement.LocalName != "Envelope" || body == null)
                {
                    throw new SoapFault("Not a SOAP 1.1 envelope");
                }

                string name = body.LocalName;
                if (name == "CommissionRequest" || name == "UpdateRequest")
                {
                    // TOD, Bare: the body element is the request itself.
                    string op = name.Substring(0, name.Length - "Request".Length);
                    object response = Dispatch(op, body);
                    reply = Envelope(null, null, response, op + "Response", body.NamespaceURI);
                }
                else
                {
                    // TPD, Wrapped: the body element is the operation, holding the request.
                    XmlElement request = FirstChild(body, name + "Request", null);
                    object response = Dispatch(name, request);
                    reply = Envelope(name + "Response", body.NamespaceURI, response, name + "Response", request.NamespaceURI);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("fault: " + e.Message);
                reply = Fault(e is SoapFault || e is XmlException || e is InvalidOperationException ? "soap:Client" : "soap:Server", e.Message);
                status = 500;
            }
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
        }

        static object Dispatch(string op, XmlElement request)
        {
            switch (op)
            {
                case "TimeSync": return TimeSync(Read<TimeSyncRequest>(request));
                case "BuildingScan": return BuildingScan(Read<BuildingScanRequest>(request));
                case "PlannedPickup":
                {
                    PlannedPickupRequest req = Read<PlannedPickupRequest>(request);
                    return StopUpload(op, req, req.stop, Count(req.stop.packages), new PlannedPickupResponse());
                }
                case "FinalPickup":
                {
                    FinalPickupRequest req = Read<FinalPickupRequest>(request);
                    return StopUpload(op, req, req.stop, Count(req.stop.packages), new FinalPickupResponse());
                }
                case "PlannedDelivery":
                {
                    PlannedDeliveryRequest req = Read<PlannedDeliveryRequest>(request);
                    return StopUpload(op, req, req.stop, Count(req.stop.packages), new PlannedDeliveryResponse());
                }
                case "FinalDelivery":
                {
                    FinalDeliveryRequest req = Read<FinalDeliveryRequest>(request);
                    return StopUpload(op, req, req.stop, Count(req.stop.packages), new FinalDeliveryResponse());
                }
                case "CustomersByLoop": return CustomersByLoop(Read<CustomersByLoopRequest>(request));
                case "Commission": return Commission(Read<CommissionRequest>(request));
                case "Update": return Update(Read<UpdateRequest>(request));
                default: throw new SoapFault("Operation " + op + " is not served");
            }
        }

        // ---- TPD operations ----

        static TimeSyncResponse TimeSync(TimeSyncRequest req)
        {
            TimeSyncResponse resp = new TimeSyncResponse();
            if (!Refused("TimeSync", req, resp))
            {
                resp.success = true;
                resp.localTime = DateTime.Now;
                Log("TimeSync", Where(req), "ok " + resp.localTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            return resp;
        }

        static BuildingScanResponse BuildingScan(BuildingScanRequest req)
        {
            BuildingScanResponse resp = new BuildingScanResponse();
            if (!Refused("BuildingScan", req, resp))
            {
                string file = Keep("BuildingScan", req);
                resp.success = true;
                Log("BuildingScan", Where(req), "ok " + Count(req.scans) + " scans -> " + file);
            }
            return resp;
        }

        static XmlStopResponse StopUpload(string op, XmlRequest req, XmlStop stop, int packages, XmlStopResponse resp)
        {
            if (Refused(op, req, resp))
            {
                return resp;
            }
            if (!stop.stopIdSpecified || stop.stopId <= 0)
            {
                stop.stopId = NewStopId();
                stop.stopIdSpecified = true;
            }
            string file = Keep(op, req);
            resp.success = true;
            resp.stopId = stop.stopId;
            resp.pkgsReceived = packages;
            resp.pkgsAccepted = packages;
            resp.pkgsRejected = 0;
            Log(op, Where(req), "ok stopId " + stop.stopId + ", " + packages + " packages -> " + file);
            return resp;
        }

        static CustomersByLoopResponse CustomersByLoop(CustomersByLoopRequest req)
        {
            CustomersByLoopResponse resp = new CustomersByLoopResponse();
            if (Refused("CustomersByLoop", req, resp))
            {
                return resp;
            }
            // The addresses of the stops received for this location and loop, one per customer
            // name and street; a later stop's address replaces an earlier one.
            List<XmlAddress> customers = new List<XmlAddress>();
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (XmlStop stop in StopsOf(req))
            {
                XmlAddress a = stop.address;
                if (a == null || Empty(a.customerName))
                {
                    continue;
                }
                string id = Norm(a.customerName) + "|" + Norm(a.streetNumber) + "|" + Norm(a.streetName);
                if (seen.ContainsKey(id))
                {
                    customers[seen[id]] = a;
                }
                else
                {
                    seen[id] = customers.Count;
                    customers.Add(a);
                }
            }
            resp.success = true;
            resp.customers = customers.ToArray();
            Log("CustomersByLoop", Where(req), "ok " + customers.Count + " customers");
            return resp;
        }

        // A request whose key this server did not issue is refused with success=false.
        static bool Refused(string op, XmlRequest req, XmlResponse resp)
        {
            if (!Empty(req.key) && FindKey(req.key) != null)
            {
                return false;
            }
            resp.success = false;
            resp.msgText = NotCommissioned;
            Log(op, Where(req), "refused: " + NotCommissioned);
            return true;
        }

        // The stops kept for the request's location and loop, in the order they arrived.
        static List<XmlStop> StopsOf(XmlRequest req)
        {
            List<string> files = new List<string>();
            foreach (string op in new string[] { "PlannedPickup", "FinalPickup", "PlannedDelivery", "FinalDelivery" })
            {
                files.AddRange(KeptFiles(op));
            }
            files.Sort(delegate(string x, string y)
            {
                int c = File.GetLastWriteTimeUtc(x).CompareTo(File.GetLastWriteTimeUtc(y));
                return c != 0 ? c : string.CompareOrdinal(x, y);
            });

            List<XmlStop> stops = new List<XmlStop>();
            foreach (string file in files)
            {
                XmlRequest kept;
                XmlStop stop;
                using (FileStream f = File.OpenRead(file))
                {
                    switch (Path.GetFileName(Path.GetDirectoryName(file)))
                    {
                        case "PlannedPickup": { PlannedPickupRequest r = (PlannedPickupRequest)Serializer(typeof(PlannedPickupRequest)).Deserialize(f); kept = r; stop = r.stop; break; }
                        case "FinalPickup": { FinalPickupRequest r = (FinalPickupRequest)Serializer(typeof(FinalPickupRequest)).Deserialize(f); kept = r; stop = r.stop; break; }
                        case "PlannedDelivery": { PlannedDeliveryRequest r = (PlannedDeliveryRequest)Serializer(typeof(PlannedDeliveryRequest)).Deserialize(f); kept = r; stop = r.stop; break; }
                        default: { FinalDeliveryRequest r = (FinalDeliveryRequest)Serializer(typeof(FinalDeliveryRequest)).Deserialize(f); kept = r; stop = r.stop; break; }
                    }
                }
                if (stop != null && Norm(kept.location) == Norm(req.location) && Norm(kept.loop) == Norm(req.loop))
                {
                    stops.Add(stop);
                }
            }
            return stops;
        }

        // ---- TOD operations ----

        static CommissionResponse Commission(CommissionRequest req)
        {
            CommissionResponse resp = new CommissionResponse();
            string who = "serial " + req.serialNum + " loc " + req.locCode;
            // One key per device: commissioning again replaces the earlier key.
            List<string[]> keys = ReadKeys();
            keys.RemoveAll(delegate(string[] k) { return k[1] == req.serialNum.Trim(); });
            byte[] random = new byte[8];
            new Random().NextBytes(random);
            string key = BitConverter.ToString(random).Replace("-", "");
            keys.Add(new string[] { key, req.serialNum.Trim(), req.locCode.Trim(), DateTime.Now.ToString("s") });
            WriteKeys(keys);

            resp.success = true;
            resp.key = key;
            Log("Commission", who, "ok key " + key);
            return resp;
        }

        static UpdateResponse Update(UpdateRequest req)
        {
            UpdateResponse resp = new UpdateResponse();
            string who = "serial " + req.serialNum + " version " + req.version;
            if (Empty(req.key) || FindKey(req.key) == null)
            {
                resp.success = false;
                Log("Update", who, "refused: Unknown key");
                return resp;
            }
            string app = req.appAbbr;
            string newest = null;
            long newestVersion = req.version;
            foreach (string file in Directory.GetFiles(updatesFolder, app + "_*.cab"))
            {
                string v = Path.GetFileNameWithoutExtension(file).Substring(app.Length + 1);
                Version parsed;
                if (!Version.TryParse(v, out parsed))
                {
                    continue;
                }
                long encoded = (long)parsed.Major * 1000000000L + parsed.Minor * 1000000L
                             + Math.Max(parsed.Build, 0) * 1000L + Math.Max(parsed.Revision, 0);
                if (encoded > newestVersion)
                {
                    newest = file;
                    newestVersion = encoded;
                }
            }
            resp.success = true;
            if (newest != null)
            {
                resp.cab = File.ReadAllBytes(newest);
                Log("Update", who, "ok offers " + Path.GetFileName(newest) + " (" + resp.cab.Length + " bytes)");
            }
            else
            {
                Log("Update", who, "ok nothing newer");
            }
            return resp;
        }

        // ---- keys, stop ids, kept requests ----

        static string KeysFile { get { return Path.Combine(dataFolder, "keys.txt"); } }

        static List<string[]> ReadKeys()
        {
            List<string[]> keys = new List<string[]>();
            if (File.Exists(KeysFile))
            {
                foreach (string line in File.ReadAllLines(KeysFile))
                {
                    string[] k = line.Split('\t');
                    if (k.Length >= 3 && k[0] != "")
                    {
                        keys.Add(k);
                    }
                }
            }
            return keys;
        }

        static void WriteKeys(List<string[]> keys)
        {
            List<string> lines = new List<string>();
            foreach (string[] k in keys)
            {
                lines.Add(string.Join("\t", k));
            }
            File.WriteAllLines(KeysFile, lines.ToArray());
        }

        static string[] FindKey(string key)
        {
            foreach (string[] k in ReadKeys())
            {
                if (k[0] == key.Trim())
                {
                    return k;
                }
            }
            return null;
        }

        static long NewStopId()
        {
            string file = Path.Combine(dataFolder, "laststopid.txt");
            long last = 0;
            if (File.Exists(file))
            {
                long.TryParse(File.ReadAllText(file).Trim(), out last);
            }
            last++;
            File.WriteAllText(file, last.ToString());
            return last;
        }

        static string[] KeptFiles(string op)
        {
            string dir = Path.Combine(dataFolder, op);
            if (!Directory.Exists(dir))
            {
                return new string[0];
            }
            string[] files = Directory.GetFiles(dir, "*.xml");
            Array.Sort(files, StringComparer.Ordinal);
            return files;
        }

        // Writes the request to <dataFolder>/<op>/NNNNN.xml and returns that relative path.
        static string Keep(string op, object request)
        {
            string dir = Path.Combine(dataFolder, op);
            Directory.CreateDirectory(dir);
            int n = KeptFiles(op).Length + 1;
            while (File.Exists(Path.Combine(dir, n.ToString("00000") + ".xml")))
            {
                n++;
            }
            string name = n.ToString("00000") + ".xml";
            using (FileStream f = File.Create(Path.Combine(dir, name)))
            {
                Serializer(request.GetType()).Serialize(f, request);
            }
            return op + "/" + name;
        }

        // ---- SOAP ----

        static T Read<T>(XmlElement element)
        {
            XmlSerializer s = Serializer(typeof(T), element.LocalName, element.NamespaceURI);
            return (T)s.Deserialize(new XmlNodeReader(element));
        }

        static XmlSerializer Serializer(Type type)
        {
            return Serializer(type, null, null);
        }

        // XmlSerializer with a root override builds a new serializer each time; keep them.
        static XmlSerializer Serializer(Type type, string name, string ns)
        {
            string id = type.FullName + "|" + name + "|" + ns;
            XmlSerializer s;
            if (!serializers.TryGetValue(id, out s))
            {
                s = name == null ? new XmlSerializer(type) : new XmlSerializer(type, new XmlRootAttribute(name) { Namespace = ns });
                serializers[id] = s;
            }
            return s;
        }

        static XmlWriter NewWriter(MemoryStream m)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            XmlWriter w = XmlWriter.Create(m, settings);
            w.WriteStartDocument();
            w.WriteStartElement("soap", "Envelope", SoapNs);
            w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
            w.WriteStartElement("soap", "Body", SoapNs);
            return w;
        }

        // <soap:Envelope><soap:Body>[<wrapper>]<element>response</element>[</wrapper>]</soap:Body></soap:Envelope>
        static byte[] Envelope(string wrapper, string wrapperNs, object response, string element, string elementNs)
        {
            MemoryStream m = new MemoryStream();
            XmlWriter w = NewWriter(m);
            if (wrapper != null)
            {
                w.WriteStartElement(wrapper, wrapperNs);
            }
            Serializer(response.GetType(), element, elementNs).Serialize(w, response);
            w.WriteEndDocument();
            w.Flush();
            return m.ToArray();
        }

        static byte[] Fault(string code, string message)
        {
            MemoryStream m = new MemoryStream();
            XmlWriter w = NewWriter(m);
            w.WriteStartElement("soap", "Fault", SoapNs);
            w.WriteElementString("faultcode", code);
            w.WriteElementString("faultstring", message);
            w.WriteEndDocument();
            w.Flush();
            return m.ToArray();
        }

        static XmlElement FirstChild(XmlElement parent, string name, string ns)
        {
            if (parent == null)
            {
                return null;
            }
            foreach (XmlNode n in parent.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e != null && (name == null || e.LocalName == name) && (ns == null || e.NamespaceURI == ns))
                {
                    return e;
                }
            }
            return null;
        }

        // ---- small helpers ----

        static int Count(Array a)
        {
            return a == null ? 0 : a.Length;
        }

        static bool Empty(string s)
        {
            return s == null || s.Trim() == "";
        }

        static string Norm(string s)
        {
            return s == null ? "" : s.Trim().ToUpperInvariant();
        }

        static string Where(XmlRequest req)
        {
            return "loc " + req.location + " loop " + req.loop;
        }

        static void Log(string op, string who, string result)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + op + " " + who + ": " + result);
        }
    }
}
