using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Mail;
using Evrenia.FrameworkDAL.MailDAL.DirectMethodDAL;
using Evrenia.FrameworkDAL.Poco.Event;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction
{
    /// <summary>
    /// Events, expressions, encryption, compression and multi-level DTOs.
    /// </summary>
    public partial class CommonFunctionFrameDAL
    {
        /// <summary>
        /// Writes the event of a saved DTO to the event log (TEVENTLOG): the event type, the
        /// record (ObjectHeaderId, ObjectId) and the DTO as JSON; returns the row's id. Each action
        /// set up for the event type (MACTION) then mails its template, a {Name} in its addresses,
        /// subject or body taking the value of the DTO's property of that name.
        /// </summary>
        public int PostEventTrigger(object DTO, int EventTypeId, LoginDTO LoginDTO, int ObjectHeaderId = -1, int ObjectId = -1, int ObjectTypeId = -1)
        {
            GenericNhibernateLazyLoadingFrameDAL genericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                EventLog eventLog = new EventLog();
                eventLog.Description = "Event " + EventTypeId + (DTO == null ? "" : " on " + DTO.GetType().Name);
                eventLog.Data = DTO == null ? null : SerializeJosn(DTO);
                eventLog.EventTypeId = EventTypeId;
                eventLog.ObjectHeaderId = ObjectHeaderId;
                eventLog.ObjectId = ObjectId;
                eventLog.ObjectTypeId = ObjectTypeId;
                eventLog.ObjectHeaderTypeId = -1;
                eventLog.BIZTransactionTypeId = -1;
                eventLog.UserId = LoginDTO == null ? -1 : LoginDTO.UserId;
                eventLog.OUId = LoginDTO == null ? -1 : LoginDTO.WorkOUId;
                eventLog.MachineIP = LoginDTO == null ? null : LoginDTO.MachineIP;
                eventLog.EventTime = LoginDTO == null ? DateTime.Now : ServiceDate(LoginDTO);
                genericDAL.Save(eventLog, LoginDTO);
                IList<MAction> actions = genericDAL.GetCondition<MAction>("EventType.Id", EventTypeId, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO);
                List<SendMailDTO> mails = actions.Select(action => new SendMailDTO
                {
                    MailTo = EventText(string.Join(";", new[] { action.To, action.MailCC, action.MailBCC }.Where(address => !string.IsNullOrEmpty(address))), DTO),
                    Subject = EventText(action.Template == null ? null : action.Template.Subject, DTO),
                    Message = EventText(action.Template == null ? null : action.Template.Body, DTO),
                    EventTypeId = EventTypeId
                }).ToList();
                genericDAL.Commit();
                foreach (SendMailDTO mail in mails)
                {
                    new MailFrameDAL().SendMail(mail, LoginDTO);
                }
                return eventLog.Id;
            }
            catch (Exception)
            {
                genericDAL.Rollback();
                throw;
            }
        }

        /// <summary>The text with each {Name} replaced by the value of the DTO's property of that name.</summary>
        static string EventText(string Text, object DTO)
        {
            if (string.IsNullOrEmpty(Text) || DTO == null)
            {
                return Text;
            }
            return Regex.Replace(Text, @"\{(\w+)\}", match =>
            {
                PropertyInfo property = DTO.GetType().GetProperty(match.Groups[1].Value, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                return property == null ? match.Value : Convert.ToString(property.GetValue(DTO), CultureInfo.InvariantCulture);
            });
        }

        /// <summary>
        /// The value of an arithmetic expression whose names are the public properties of the
        /// values object (Quantity, Rate, Value, ...), in any letter case.
        /// </summary>
        public decimal EvaluateExpression(object Values, string Expression)
        {
            Dictionary<string, object> names = Values == null ? new Dictionary<string, object>() : Values.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(property => property.GetIndexParameters().Length == 0)
                .ToDictionary(property => property.Name, property => property.GetValue(Values), StringComparer.OrdinalIgnoreCase);
            string expression = Regex.Replace(Expression ?? "0", @"\b[A-Za-z_]\w*\b", match =>
            {
                object value;
                if (!names.TryGetValue(match.Value, out value))
                {
                    return match.Value;
                }
                return Convert.ToString(value ?? 0, CultureInfo.InvariantCulture);
            });
            using (DataTable table = new DataTable())
            {
                table.Locale = CultureInfo.InvariantCulture;
                return Convert.ToDecimal(table.Compute(expression, ""), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Encrypts a value that goes into a mailed link (AES, key MailingDataKey of the settings); URL safe.</summary>
        public string MailingDataEncrypt(string Text)
        {
            return Convert.ToBase64String(AesEncrypt(Encoding.UTF8.GetBytes(Text ?? ""), SettingKey("MailingDataKey"))).Replace('+', '-').Replace('/', '_');
        }

        /// <summary>Decrypts a value that MailingDataEncrypt made.</summary>
        public string MailingDataDecrypt(string Text)
        {
            return Encoding.UTF8.GetString(AesDecrypt(Convert.FromBase64String(Text.Replace('-', '+').Replace('_', '/')), SettingKey("MailingDataKey")));
        }

        /// <summary>
        /// Decrypts a stored secret (base64 of the IV and the TripleDES cipher) with the MD5 of the
        /// EncryptionKey of the settings as its key.
        /// </summary>
        public string DecryptMd5(string Text)
        {
            string key = FrameworkSettings.CommonConfig("EncryptionKey");
            if (string.IsNullOrEmpty(key))
            {
                throw new InvalidOperationException("No EncryptionKey in the CommonConfig section of the settings.");
            }
            byte[] data = Convert.FromBase64String(Text);
            using (MD5 md5 = MD5.Create())
            using (TripleDES des = TripleDES.Create())
            {
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                des.IV = data.Take(8).ToArray();
                using (ICryptoTransform decryptor = des.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 8, data.Length - 8));
                }
            }
        }

        /// <summary>Decrypts data (base64 of the IV and the AES cipher) with the SHA-256 of the key given.</summary>
        public string DecryptDataWithSecureKey(string Data, string Key)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Encoding.UTF8.GetString(AesDecrypt(Convert.FromBase64String(Data), sha.ComputeHash(Encoding.UTF8.GetBytes(Key ?? ""))));
            }
        }

        /// <summary>The SHA-256 of a key of the CommonConfig section; the key must be set.</summary>
        static byte[] SettingKey(string Name)
        {
            string key = FrameworkSettings.CommonConfig(Name);
            if (string.IsNullOrEmpty(key))
            {
                throw new InvalidOperationException("No " + Name + " in the CommonConfig section of the settings.");
            }
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
        }

        static byte[] AesEncrypt(byte[] Plain, byte[] Key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    return aes.IV.Concat(encryptor.TransformFinalBlock(Plain, 0, Plain.Length)).ToArray();
                }
            }
        }

        static byte[] AesDecrypt(byte[] Data, byte[] Key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.IV = Data.Take(16).ToArray();
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(Data, 16, Data.Length - 16);
                }
            }
        }

        /// <summary>The text GZip-compressed, as base64.</summary>
        public string GZipCompress(string Text)
        {
            byte[] plain = Encoding.UTF8.GetBytes(Text ?? "");
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                {
                    zip.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>Extracts the zip file into the folder (created where missing), overwriting files.</summary>
        public void UnZipFolder(string ZipPath, string FolderPath)
        {
            Directory.CreateDirectory(FolderPath);
            using (ZipArchive archive = ZipFile.OpenRead(ZipPath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.GetFullPath(Path.Combine(FolderPath, entry.FullName));
                    if (!target.StartsWith(Path.GetFullPath(FolderPath), StringComparison.Ordinal))
                    {
                        throw new InvalidDataException("The zip entry " + entry.FullName + " lies outside the folder.");
                    }
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }

        /// <summary>
        /// An amount in words as ChangeToWords gives it, led by the full name of the currency
        /// and with the fraction named by its decimal name (Paise, Cents, ...).
        /// </summary>
        public string ChangeToWordsDynamicTuned(string Amount, string CurrencyCode, string CurrencyFullName, string DecimalName, LoginDTO LoginDTO)
        {
            string words = ChangeToWords(Amount, CurrencyCode);
            bool indian = string.Equals(CurrencyCode, "INR", StringComparison.OrdinalIgnoreCase);
            if (!string.IsNullOrEmpty(DecimalName))
            {
                words = Regex.Replace(words, indian ? @" Paise Only$" : @" Cents Only$", " " + DecimalName + " Only");
            }
            if (!string.IsNullOrEmpty(CurrencyFullName) && !string.IsNullOrEmpty(CurrencyCode) && words.StartsWith(CurrencyCode + " "))
            {
                words = CurrencyFullName + words.Substring(CurrencyCode.Length);
            }
            return words;
        }

        /// <summary>
        /// Rows of a flat query grouped into headers with their lines: one HeaderType object a
        /// distinct value of GroupField, taking the row's properties of the same names, its
        /// DetailListName list (of DetailListType) holding a DetailType object a row.
        /// </summary>
        public object MultiLevelDTO<T>(IEnumerable<T> Rows, Type HeaderType, Type DetailType, string DetailListName, Type DetailListType, string GroupField)
        {
            PropertyInfo group = typeof(T).GetProperty(GroupField, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            IList headers = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(HeaderType));
            PropertyInfo detailList = HeaderType.GetProperty(DetailListName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            foreach (IGrouping<object, T> rows in (Rows ?? Enumerable.Empty<T>()).GroupBy(row => group == null ? null : group.GetValue(row)))
            {
                object header = CopyByName(rows.First(), HeaderType);
                IList details = (IList)Activator.CreateInstance(DetailListType);
                foreach (T row in rows)
                {
                    details.Add(CopyByName(row, DetailType));
                }
                if (detailList != null)
                {
                    detailList.SetValue(header, details);
                }
                headers.Add(header);
            }
            return headers;
        }

        /// <summary>A new object of the type whose writable properties take the source's of the same name.</summary>
        static object CopyByName(object Source, Type Type)
        {
            object target = Activator.CreateInstance(Type);
            foreach (PropertyInfo property in Type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                PropertyInfo source = Source.GetType().GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance);
                if (source != null && property.PropertyType.IsAssignableFrom(source.PropertyType))
                {
                    property.SetValue(target, source.GetValue(Source));
                }
            }
            return target;
        }

        /// <summary>
        /// The first sheet of an .xlsx file as JSON: a list of rows, each an object from the
        /// headings of the first row to the cell texts.
        /// </summary>
        public string ReadExcelIntoJson(string FilePath, LoginDTO LoginDTO)
        {
            XNamespace main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            using (ZipArchive book = ZipFile.OpenRead(FilePath))
            {
                ZipArchiveEntry sharedEntry = book.GetEntry("xl/sharedStrings.xml");
                List<string> shared = sharedEntry == null ? new List<string>() : XDocument.Load(sharedEntry.Open())
                    .Descendants(main + "si").Select(si => string.Concat(si.Descendants(main + "t").Select(t => t.Value))).ToList();
                ZipArchiveEntry sheet = book.Entries.Where(entry => entry.FullName.StartsWith("xl/worksheets/sheet", StringComparison.OrdinalIgnoreCase)).OrderBy(entry => entry.FullName.Length).ThenBy(entry => entry.FullName).First();
                List<Dictionary<int, string>> rows = XDocument.Load(sheet.Open()).Descendants(main + "row").Select(row => row.Elements(main + "c").ToDictionary(
                    cell => ColumnIndex((string)cell.Attribute("r")),
                    cell =>
                    {
                        string type = (string)cell.Attribute("t");
                        string value = type == "inlineStr" ? string.Concat(cell.Descendants(main + "t").Select(t => t.Value)) : (string)cell.Element(main + "v");
                        return type == "s" && value != null ? shared[int.Parse(value, CultureInfo.InvariantCulture)] : value;
                    })).ToList();
                List<Dictionary<string, string>> table = new List<Dictionary<string, string>>();
                if (rows.Count > 0)
                {
                    Dictionary<int, string> headings = rows[0];
                    foreach (Dictionary<int, string> row in rows.Skip(1))
                    {
                        table.Add(headings.ToDictionary(heading => heading.Value ?? ("Column" + heading.Key), heading => row.ContainsKey(heading.Key) ? row[heading.Key] : null));
                    }
                }
                return SerializeJosn(table);
            }
        }

        /// <summary>The column number of a cell reference (A1 is 0, AB7 is 27).</summary>
        static int ColumnIndex(string Reference)
        {
            int index = 0;
            foreach (char letter in (Reference ?? "A").TakeWhile(char.IsLetter))
            {
                index = index * 26 + (char.ToUpperInvariant(letter) - 'A' + 1);
            }
            return index - 1;
        }
    }
}
