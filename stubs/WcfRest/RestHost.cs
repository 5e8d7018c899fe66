// Part of the ServiceRoute stand-in (WCF REST hosting, which Mono 6.8 lacks): the host of one
// service type. For a request under the route's prefix it does what WCF's web host does, plus the
// form posts of the WCF REST Starter Kit's WebServiceHost2:
// - picks the [WebGet]/[WebInvoke] operation (or an [OperationContract] without them, as POST at its
//   name) by HTTP method and UriTemplate: the path is matched
//   with System.UriTemplate (its literal segments case-insensitively, as WCF does); the query is
//   matched here, since Mono's UriTemplate cuts a value at an escaped '&', tells keys apart by
//   case and lets any value pass for a literal one;
// - binds template variables to the parameters of the same name, converted to their type; a
//   NameValueCollection parameter takes the form-urlencoded body, any other the JSON body, bare
//   or wrapped as BodyStyle says;
// - calls the method on a new instance of the service (InstanceContextMode.PerCall) inside the
//   ASP.NET request, so HttpContext.Current and its Session are there (the handler asks for it),
//   and inside an OperationContext, so WebOperationContext.Current is there too;
// - writes the result as JSON with DataContractJsonSerializer, and void as an empty body, with
//   the status code the method set on WebOperationContext.Current.OutgoingResponse, else 200;
// - answers a WebFaultException<T> with its status code and its Detail as JSON, and any other
//   exception with 400 and its message.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Routing;
using System.Web.SessionState;
using System.Xml;

namespace System.ServiceModel.Activation
{
    internal sealed class RestHost : IRouteHandler
    {
        static readonly Uri Base = new Uri("http://localhost/");
        // WebOperationContext.Current, which three services use, needs an OperationContext, and
        // Mono builds one only on a channel: an unopened client channel does.
        static readonly Lazy<IContextChannel> Channel = new Lazy<IContextChannel>(() =>
            (IContextChannel)new ChannelFactory<IMetadataExchange>(new WebHttpBinding(), new EndpointAddress(Base)).CreateChannel());
        readonly string prefix;
        readonly Type serviceType;
        readonly Lazy<List<Operation>> operations;

        public RestHost(string prefix, Type serviceType)
        {
            this.prefix = prefix;
            this.serviceType = serviceType;
            operations = new Lazy<List<Operation>>(() => Operations(serviceType));
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return new Handler(this);
        }

        sealed class Handler : IHttpHandler, IRequiresSessionState
        {
            readonly RestHost host;
            public Handler(RestHost host) { this.host = host; }
            public bool IsReusable { get { return false; } }
            public void ProcessRequest(HttpContext context) { host.Dispatch(context); }
        }

        sealed class Operation
        {
            public MethodInfo Method;
            public string HttpMethod;
            public UriTemplate Path;
            public NameValueCollection Query; // key -> "{variable}" or a literal value
            public bool Wrapped;
        }

        // Opening the host: WCF refuses a service whose operations share a method and a path.
        static List<Operation> Operations(Type serviceType)
        {
            var list = new List<Operation>();
            foreach (MethodInfo m in serviceType.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                var get = m.GetCustomAttribute<WebGetAttribute>();
                var invoke = m.GetCustomAttribute<WebInvokeAttribute>();
                // An [OperationContract] without either is still an operation: POST at its name, its
                // JSON body bare for one parameter and wrapped for several.
                if (get == null && invoke == null && m.GetCustomAttribute<OperationContractAttribute>() == null) continue;
                string template = get != null ? get.UriTemplate : invoke?.UriTemplate;
                if (template == null) // WCF's default: the method's name, for GET with its parameters in the query
                    template = m.Name + (get == null ? "" : "?" + string.Join("&", m.GetParameters().Select(p => p.Name + "={" + p.Name + "}")));
                int q = template.IndexOf('?');
                var op = new Operation
                {
                    Method = m,
                    HttpMethod = get != null ? "GET" : invoke?.Method ?? "POST",
                    Path = new UriTemplate(q < 0 ? template : template.Substring(0, q)),
                    Query = HttpUtility.ParseQueryString(q < 0 ? "" : template.Substring(q + 1)),
                    Wrapped = invoke != null ? invoke.BodyStyle == WebMessageBodyStyle.Wrapped || invoke.BodyStyle == WebMessageBodyStyle.WrappedRequest
                        : get == null && m.GetParameters().Length > 1
                };
                Operation same = list.FirstOrDefault(o => o.HttpMethod == op.HttpMethod && o.Path.IsEquivalentTo(op.Path));
                if (same != null)
                    throw new InvalidOperationException(string.Format("{0}: {1} and {2} both answer {3} {4}; UriTemplateTable does not support multiple templates that have equivalent path.",
                        serviceType.FullName, same.Method.Name, m.Name, op.HttpMethod, op.Path));
                list.Add(op);
            }
            return list;
        }

        void Dispatch(HttpContext context)
        {
            HttpRequest request = context.Request;
            string raw = request.RawUrl;
            int q = raw.IndexOf('?');
            string path = q < 0 ? raw : raw.Substring(0, q);
            string root = VirtualPathUtility.AppendTrailingSlash(request.ApplicationPath) + prefix + "/";
            path = path.Length > root.Length ? path.Substring(root.Length) : "";
            NameValueCollection query = HttpUtility.ParseQueryString(q < 0 ? "" : raw.Substring(q + 1));

            var matches = new List<KeyValuePair<Operation, Dictionary<string, string>>>();
            foreach (Operation op in operations.Value)
            {
                Dictionary<string, string> variables = Match(op, path, query);
                if (variables != null) matches.Add(new KeyValuePair<Operation, Dictionary<string, string>>(op, variables));
            }
            if (matches.Count == 0)
            {
                Write(context, 404, "text/plain", Encoding.UTF8.GetBytes("Endpoint not found."));
                return;
            }
            // A literal path segment comes before a variable, as in WCF's UriTemplateTable.
            var chosen = matches.Where(m => m.Key.HttpMethod == request.HttpMethod)
                .OrderBy(m => m.Key.Path.PathSegmentVariableNames.Count).FirstOrDefault();
            if (chosen.Key == null)
            {
                context.Response.AddHeader("Allow", string.Join(", ", matches.Select(m => m.Key.HttpMethod).Distinct()));
                Write(context, 405, "text/plain", Encoding.UTF8.GetBytes("Method not allowed."));
                return;
            }

            MethodInfo method = chosen.Key.Method;
            object service = null;
            try
            {
                object[] args = Arguments(request, chosen.Key, chosen.Value);
                service = Activator.CreateInstance(serviceType);
                OperationContext.Current = new OperationContext(Channel.Value);
                WebOperationContext web = WebOperationContext.Current;
                web.IncomingRequest.UriTemplateMatch = new UriTemplateMatch { RequestUri = request.Url };
                object result = method.Invoke(service, args);
                int status = web.OutgoingResponse.StatusCode == 0 ? 200 : (int)web.OutgoingResponse.StatusCode;
                if (method.ReturnType == typeof(void))
                    Write(context, status, null, new byte[0]);
                else
                    WriteJson(context, status, method.ReturnType, result);
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                if (e is ThreadAbortException) return; // Response.End() in the method: the response is sent
                var fault = e as IWebFault;
                if (fault != null)
                    WriteJson(context, (int)fault.StatusCode, fault.DetailType, fault.DetailObject);
                else
                    Write(context, 400, "text/plain", Encoding.UTF8.GetBytes(e.Message));
            }
            finally
            {
                OperationContext.Current = null;
                var disposable = service as IDisposable;
                if (disposable != null) disposable.Dispose();
            }
        }

        // The template's variables (null where the query lacks one), or null if the request does not match.
        static Dictionary<string, string> Match(Operation op, string path, NameValueCollection query)
        {
            string[] template = op.Path.ToString().Split('/'), segments = path.Split('/');
            for (int i = 0; i < segments.Length && i < template.Length; i++)
                if (template[i].IndexOf('{') < 0 && string.Equals(template[i], segments[i], StringComparison.OrdinalIgnoreCase))
                    segments[i] = template[i];
            UriTemplateMatch match = op.Path.Match(Base, new Uri(Base, string.Join("/", segments)));
            if (match == null) return null;
            var variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in match.BoundVariables) variables[name] = match.BoundVariables[name];
            foreach (string key in op.Query)
            {
                string value = op.Query[key];
                if (value.StartsWith("{") && value.EndsWith("}")) variables[value.Substring(1, value.Length - 2)] = query[key];
                else if (!string.Equals(value, query[key], StringComparison.OrdinalIgnoreCase)) return null;
            }
            return variables;
        }

        static object[] Arguments(HttpRequest request, Operation op, Dictionary<string, string> variables)
        {
            ParameterInfo[] parameters = op.Method.GetParameters();
            var args = new object[parameters.Length];
            byte[] body = null;
            for (int i = 0; i < parameters.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                string value;
                if (variables.TryGetValue(parameters[i].Name, out value))
                {
                    args[i] = value == null ? Default(type) : type == typeof(string) ? value : TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
                    continue;
                }
                if (body == null)
                {
                    var buffer = new MemoryStream();
                    request.InputStream.CopyTo(buffer);
                    request.InputStream.Position = 0;
                    body = buffer.ToArray();
                }
                if (type == typeof(NameValueCollection))
                    args[i] = HttpUtility.ParseQueryString(request.ContentEncoding.GetString(body));
                else
                    args[i] = FromJson(body, type, op.Wrapped ? parameters[i].Name : null);
            }
            return args;
        }

        static object FromJson(byte[] body, Type type, string wrapper)
        {
            if (body.Length == 0) return Default(type);
            if (wrapper == null) return new DataContractJsonSerializer(type).ReadObject(new MemoryStream(body));
            XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(body, XmlDictionaryReaderQuotas.Max);
            reader.MoveToContent();
            reader.ReadStartElement();
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == wrapper) return new DataContractJsonSerializer(type, wrapper).ReadObject(reader);
                reader.Skip();
            }
            return Default(type);
        }

        static object Default(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        static void WriteJson(HttpContext context, int status, Type type, object value)
        {
            var buffer = new MemoryStream();
            new DataContractJsonSerializer(type).WriteObject(buffer, value);
            Write(context, status, "application/json", buffer.ToArray());
        }

        static void Write(HttpContext context, int status, string contentType, byte[] body)
        {
            HttpResponse response = context.Response;
            response.StatusCode = status;
            // A 401 fault (the services' failed logins) stays a 401: Mono's default forms
            // authentication would turn it into a redirect to login.aspx.
            response.SuppressFormsAuthenticationRedirect = true;
            if (contentType != null)
            {
                response.ContentType = contentType;
                response.Charset = "utf-8";
            }
            if (body.Length > 0 && status != 204) // Mono refuses an empty write; a 204 has no body
                response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
