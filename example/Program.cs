using System;
using System.Linq;
using System.Reflection;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.Stubs.OutsideServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evrenia.MM.Example
{
    /// <summary>
    /// The host's part: reads the settings, fills the LoginDTO, creates the BLL class named on the
    /// command line, calls the method named there with the arguments given as JSON and prints what
    /// comes back. Usage: evrenia-mm.exe ClassName MethodName [argument as JSON] ...
    /// A LoginDTO parameter is filled from the settings; every other parameter takes the next
    /// argument, and a string parameter also takes plain text. Where the settings name an address for
    /// OutsideServicesStandIn, the local stand-in of the outside servers serves it during the run, with
    /// the records of the folder that OutsideServicesData names, and the stand-in mail server takes the
    /// mails sent to MailServer and MailPort.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: evrenia-mm.exe ClassName MethodName [argument as JSON] ...");
                return 2;
            }
            try
            {
                LoginDTO login = FrameworkSettings.Settings["Login"].ToObject<LoginDTO>();
                string standIn = FrameworkSettings.CommonConfig("OutsideServicesStandIn");
                string mailServer = FrameworkSettings.CommonConfig("MailServer"), mailPort = FrameworkSettings.CommonConfig("MailPort");
                using (IDisposable outside = string.IsNullOrEmpty(standIn) ? null : new OutsideServicesStandIn(standIn, FrameworkSettings.CommonConfig("OutsideServicesData")))
                using (IDisposable mail = string.IsNullOrEmpty(mailServer) || string.IsNullOrEmpty(mailPort) ? null : new MailServerStandIn(mailServer, int.Parse(mailPort)))
                {
                    object result = Run(args[0], args[1], args.Skip(2).ToArray(), login);
                    Console.WriteLine(result as string ?? JsonConvert.SerializeObject(result, Formatting.Indented));
                }
                return 0;
            }
            catch (Exception ex)
            {
                Exception cause = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                Console.Error.WriteLine(cause.GetType().Name + ": " + cause.Message);
                return 1;
            }
        }

        /// <summary>
        /// Creates the class of Evrenia.MMBLL named ClassName (short or full name) and calls its
        /// public method MethodName that takes the given number of arguments besides LoginDTO. A data
        /// layer that the method requires from its caller is the host's: one is handed in, committed
        /// after the call and rolled back where the call fails.
        /// </summary>
        public static object Run(string ClassName, string MethodName, string[] Arguments, LoginDTO LoginDTO)
        {
            Assembly bll = Assembly.Load("Evrenia.MMBLL");
            Type type = bll.GetTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && (t.FullName == ClassName || t.Name == ClassName));
            if (type == null)
            {
                throw new ArgumentException("No class " + ClassName + " in Evrenia.MMBLL.");
            }
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.Name == MethodName && !m.IsGenericMethodDefinition && Fits(m, Arguments.Length))
                .OrderBy(m => Others(m).Length)
                .FirstOrDefault();
            if (method == null)
            {
                throw new ArgumentException("No method " + MethodName + " of " + type.Name + " takes " + Arguments.Length + " arguments.");
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            IGenericLazyLoadingFrameDAL session = null;
            int next = 0;
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].ParameterType == typeof(LoginDTO))
                {
                    values[i] = LoginDTO;
                }
                else if (HostsDal(parameters[i]))
                {
                    values[i] = session = session ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }
                else if (next < Arguments.Length)
                {
                    // An argument given for an optional data layer (any text but null) asks for the run's session.
                    values[i] = parameters[i].ParameterType == typeof(IGenericLazyLoadingFrameDAL) && Arguments[next] != "null"
                        ? (session = session ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO))
                        : Argument(Arguments[next], parameters[i].ParameterType);
                    next++;
                }
                else
                {
                    values[i] = parameters[i].DefaultValue;
                }
            }
            object instance = method.IsStatic ? null : Activator.CreateInstance(type);
            try
            {
                object result = method.Invoke(instance, values);
                session?.Commit();
                return result;
            }
            catch (Exception)
            {
                session?.Rollback();
                throw;
            }
        }

        static bool HostsDal(ParameterInfo Parameter)
        {
            return Parameter.ParameterType == typeof(IGenericLazyLoadingFrameDAL) && !Parameter.IsOptional;
        }

        /// <summary>The parameters the command line gives: all but the LoginDTO and a data layer the host hands in.</summary>
        static ParameterInfo[] Others(MethodInfo Method)
        {
            return Method.GetParameters().Where(p => p.ParameterType != typeof(LoginDTO) && !HostsDal(p)).ToArray();
        }

        /// <summary>Whether the arguments fill the method's parameters, the rest being optional. Of
        /// several overloads that fit, the start takes the one with the fewest parameters, whatever
        /// the order the compiler lays them out in.</summary>
        static bool Fits(MethodInfo Method, int ArgumentCount)
        {
            ParameterInfo[] others = Others(Method);
            return ArgumentCount <= others.Length && others.Skip(ArgumentCount).All(p => p.IsOptional);
        }

        static object Argument(string Text, Type Type)
        {
            Type target = Type.IsByRef ? Type.GetElementType() : Type;
            if (target == typeof(string))
            {
                try
                {
                    JToken token = JToken.Parse(Text);
                    if (token.Type == JTokenType.String || token.Type == JTokenType.Null)
                    {
                        return token.ToObject<string>();
                    }
                }
                catch (JsonReaderException)
                {
                }
                return Text;
            }
            return JToken.Parse(Text).ToObject(target);
        }
    }
}
