// Stand-in for the lesson web service (WeeklyLesson.asmx), which can't be had here. It packs each
// lesson of its lessons folder (a DataSet written as XML) into a zip package <name>.h4e when it
// starts, then answers the SOAP 1.1 calls the program makes: Get3FileName, getFileSize,
// getFileSomeData, isOnline and isLastVersion.
//
// LessonServer.exe [--url URL] [--lessons DIR] [--packages DIR] [--version NEWEST]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace LessonServer
{
    internal static class Program
    {
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string ServiceNamespace = "http://www.lessonservice.example/";

        private static string packages;
        private static Version newestVersion;
        private static readonly SortedDictionary<string, long> catalog = new SortedDictionary<string, long>(StringComparer.Ordinal);

        private static int Main(string[] args)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>
            {
                { "--url", "http://localhost:1865/WeeklyLesson.asmx" },
                { "--lessons", "stubs/lessons" },
                { "--packages", Path.Combine(Path.GetTempPath(), "lessonserver-packages") },
                { "--version", "1.0.3" },
            };
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                settings[args[i]] = args[i + 1];
            }
            packages = settings["--packages"];
            newestVersion = new Version(settings["--version"]);
            Pack(settings["--lessons"]);

            HttpListener listener = new HttpListener();
            Uri url = new Uri(settings["--url"]);
            listener.Prefixes.Add(url.GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            Console.WriteLine("Lesson service stand-in at {0}, {1} packages", url, catalog.Count);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
                context.Response.Close();
            }
        }

        // Each lesson.xml becomes lesson.h4e, a zip archive holding the lesson.
        private static void Pack(string lessons)
        {
            Directory.CreateDirectory(packages);
            foreach (string old in Directory.GetFiles(packages, "*.h4e"))
            {
                File.Delete(old);
            }
            foreach (string lesson in Directory.GetFiles(lessons, "*.xml"))
            {
                string name = Path.GetFileNameWithoutExtension(lesson) + ".h4e";
                string package = Path.Combine(packages, name);
                using (ZipOutputStream zip = new ZipOutputStream(File.Create(package)))
                {
                    zip.PutNextEntry(new ZipEntry(Path.GetFileName(lesson)));
                    byte[] data = File.ReadAllBytes(lesson);
                    zip.Write(data, 0, data.Length);
                }
                catalog[name] = new FileInfo(package).Length;
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
            ns.AddNamespace("soap", SoapNamespace);
            XmlElement call = (XmlElement) request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
            List<KeyValuePair<string, object>> results = new List<KeyValuePair<string, object>>();
            string method = call == null ? "" : call.LocalName;
            switch (method)
            {
                case "Get3FileName":
                    results.Add(Result(method, Get3FileName()));
                    break;
                case "getFileSize":
                    long size;
                    if (!catalog.TryGetValue(Parameter(call, "fileName"), out size))
                    {
                        Fault(context, "No lesson package " + Parameter(call, "fileName"));
                        return;
                    }
                    results.Add(Result(method, size));
                    break;
                case "getFileSomeData":
                    byte[] buffer;
                    string errorMessage;
                    int read = GetFileSomeData(Parameter(call, "fileName"), long.Parse(Parameter(call, "offset")), int.Parse(Parameter(call, "count")), out buffer, out errorMessage);
                    results.Add(Result(method, read));
                    results.Add(new KeyValuePair<string, object>("buffer", buffer));
                    results.Add(new KeyValuePair<string, object>("errorMessage", errorMessage));
                    break;
                case "isOnline":
                    results.Add(Result(method, true));
                    break;
                case "isLastVersion":
                    Version version;
                    results.Add(Result(method, Version.TryParse(Parameter(call, "version"), out version) && version >= newestVersion));
                    break;
                default:
                    Fault(context, "Method not found: " + method);
                    return;
            }
            Respond(context, 200, Envelope(writer =>
            {
                writer.WriteStartElement(method + "Response", ServiceNamespace);
                foreach (KeyValuePair<string, object> result in results)
                {
                    WriteValue(writer, result.Key, result.Value);
                }
                writer.WriteEndElement();
            }));
        }

        // The newest package of each level E, P, I: a name begins with its level letter.
        private static string[] Get3FileName()
        {
            List<string> names = new List<string>();
            foreach (string level in new[] { "E", "P", "I" })
            {
                string newest = null;
                foreach (string name in catalog.Keys)
                {
                    if (name.StartsWith(level, StringComparison.Ordinal))
                    {
                        newest = name;
                    }
                }
                if (newest != null)
                {
                    names.Add(newest);
                }
            }
            return names.ToArray();
        }

        private static int GetFileSomeData(string fileName, long offset, int count, out byte[] buffer, out string errorMessage)
        {
            buffer = null;
            errorMessage = "";
            try
            {
                if (!catalog.ContainsKey(fileName))
                {
                    throw new FileNotFoundException("No lesson package " + fileName);
                }
                using (FileStream stream = File.OpenRead(Path.Combine(packages, fileName)))
                {
                    stream.Seek(offset, SeekOrigin.Begin);
                    byte[] data = new byte[count];
                    int read = 0;
                    int n;
                    while (read < count && (n = stream.Read(data, read, count - read)) > 0)
                    {
                        read += n;
                    }
                    buffer = new byte[read];
                    Array.Copy(data, buffer, read);
                    return read;
                }
            }
            catch (Exception e)
            {
                errorMessage = "Không đọc được bài học " + fileName + ": " + e.Message;
                return -1;
            }
        }

        private static string Parameter(XmlElement call, string name)
        {
            foreach (XmlNode node in call.ChildNodes)
            {
                if (node.LocalName == name)
                {
                    return node.InnerText;
                }
            }
            return "";
        }

        private static KeyValuePair<string, object> Result(string method, object value)
        {
            return new KeyValuePair<string, object>(method + "Result", value);
        }

        private static void WriteValue(XmlWriter writer, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            writer.WriteStartElement(name, ServiceNamespace);
            if (value is string[])
            {
                foreach (string item in (string[]) value)
                {
                    writer.WriteElementString("string", ServiceNamespace, item);
                }
            }
            else if (value is byte[])
            {
                byte[] bytes = (byte[]) value;
                writer.WriteBase64(bytes, 0, bytes.Length);
            }
            else if (value is bool)
            {
                writer.WriteString((bool) value ? "true" : "false");
            }
            else
            {
                writer.WriteString(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            writer.WriteEndElement();
        }

        private static void Fault(HttpListenerContext context, string message)
        {
            Respond(context, 500, Envelope(writer =>
            {
                writer.WriteStartElement("soap", "Fault", SoapNamespace);
                writer.WriteElementString("faultcode", "soap:Client");
                writer.WriteElementString("faultstring", message);
                writer.WriteEndElement();
            }));
        }

        private static byte[] Envelope(Action<XmlWriter> body)
        {
            MemoryStream stream = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteStartElement("soap", "Body", SoapNamespace);
                body(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            return stream.ToArray();
        }

        private static void Respond(HttpListenerContext context, int status, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
