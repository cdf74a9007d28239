using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.NumberConversion;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction
{
    /// <summary>
    /// Common helpers: config values, Poco to DTO conversion, JSON, query text, dates and files.
    /// </summary>
    public interface ICommonFunctionFrameDAL
    {
        /// <summary>
        /// A value of the common config, or null where it is not set.
        /// </summary>
        string ReadValueFromCommonConfig(string Key);

        /// <summary>
        /// Copies each Poco of the list into a picklist DTO, property by property of the same name;
        /// a DTO property named after a reference and one of its properties (PurchaseUOMId) takes
        /// that nested value.
        /// </summary>
        List<T> GenericConversionPocoListToPicklist<T>(IEnumerable PocoList);

        string SerializeJson<T>(T Value);
        string SerializeJosn(object Value);
        /// <summary>
        /// An amount (as text, either decimal separator) in words, led by the currency code and
        /// closed by "Only": "INR One Lakh Twenty Thousand and Fifty Paise Only". INR amounts are
        /// grouped in crores, lakhs and thousands, others in billions, millions and thousands;
        /// the fraction is rounded to two digits.
        /// </summary>
        string ChangeToWords(string Amount, string CurrencyCode);
        T JsonDeserializerString<T>(string Json);
        object JsonDeserializerString(string Json, Type Type);

        /// <summary>
        /// The DTO of a Poco; see CommonFunctionFrameDAL.ToDTo for the naming it follows.
        /// </summary>
        T GenericConversionPocoToDTo<T>(object Poco);
        object GenericConversionPocoToDTo(object Poco, Type DTOType);
        T GenericConversionPocoToDToFast<T>(object Poco);
        List<T> GenericConversionPocoListToDToList<T>(IEnumerable PocoList);

        /// <summary>
        /// The Poco of a DTO: values by name, references as objects holding only their Id.
        /// </summary>
        T GenericConversionDToToPoco<T>(object DTO);
        T GenericConversionDToToPocoFast<T>(object DTO);
        T GenericConversionOneDTOTOAnotherWithSameFieldsAndDifferentDataType<T>(object DTO);
        T ConvertObjecttoAny<T>(object Value);
        List<T> ConvertILisTToList<T>(IEnumerable<T> List);
        Type CreateInstance(string TypeName, string AssemblyName);

        /// <summary>
        /// Replaces the :name markers of the query text by the values, as plain text.
        /// </summary>
        string ChangedByNamedParam(string Query, string[] Names, object[] Values);
        StringBuilder ChangedByNamedParamSb(StringBuilder Query, string[] Names, object[] Values);

        /// <summary>
        /// Appends the criteria whose field names Columns maps to SQL columns.
        /// </summary>
        string ApplyCriteria(string Sql, string[,] Columns, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        string QueryReplace(string Sql, string[,] Columns);
        StringBuilder ApplyCriteriaSb(StringBuilder Sql, string[,] Columns, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        DateTime FromEpoch(long Epoch);
        long ToEpoch(DateTime Date);
        object FromEpochToDateTime(object Value, LoginDTO LoginDTO);
        DateTime ServiceDate(LoginDTO LoginDTO);
        DateTime AddDataBaseOffSetActualDate(DateTime Date, LoginDTO LoginDTO);
        DateTime GetActualDateForSavinginDatabase(DateTime Date, LoginDTO LoginDTO);
        string MinutesIntoTime(int Minutes);
        int StringTimeToInetger(string Time);
        double TruncateDecimal(double Value, int Places);
        double ChangeNumberFormatDouble(double Factor, double Value);
        string Base64Decode(string Text);

        string GetStringFromFile(string FilePath);
        void WriteJosnToFile(string Text, string FilePath);
        void CopyFile(string SourcePath, string TargetPath);
        void WriteCSV<T>(IEnumerable<T> List, string FilePath);
        string ListToCsv<T>(IEnumerable<T> List, LoginDTO LoginDTO);
        string WriteJsonStringToCsv(string Json);
        DataSet JsonToDataSetNew(string Json, LoginDTO LoginDTO);
        string DataTableToCsv(DataTable Table, string Separator);

        /// <summary>
        /// Mails the user of the login about the event: the subject, the body, the exception's
        /// text where there is one, the file FileName of folder Path attached.
        /// </summary>
        void GenerateMail(LoginDTO LoginDTO, string Subject, long EventTypeId, Exception Exception = null, string Body = "", string Path = "", string FileName = "");
        /// <summary>Puts the message on the queue of the message broker at Url (from the settings).</summary>
        void PostToActiveMQ(string Message, string Url, string QueueName, LoginDTO LoginDTO);
        /// <summary>Zips the files of the folder into the zip file.</summary>
        void ZipFolder(string FolderPath, string ZipPath);
        /// <summary>The scale of a factor (1000, 100000, ...): the factor and its name.</summary>
        NumberConversionDTO NumberConversion(string Factor);
        /// <summary>The week of the year of the date (weeks from Monday, ISO numbering).</summary>
        int FindWeekNumber(DateTime Date, LoginDTO LoginDTO);

        /// <summary>
        /// Writes the event of a saved DTO to the event log, the DTO as JSON; returns the row's id.
        /// </summary>
        int PostEventTrigger(object DTO, int EventTypeId, LoginDTO LoginDTO, int ObjectHeaderId = -1, int ObjectId = -1, int ObjectTypeId = -1);
        /// <summary>The value of an arithmetic expression over the public properties of Values.</summary>
        decimal EvaluateExpression(object Values, string Expression);
        /// <summary>Encrypts a value for a mailed link with the MailingDataKey of the settings.</summary>
        string MailingDataEncrypt(string Text);
        /// <summary>Decrypts a value MailingDataEncrypt made.</summary>
        string MailingDataDecrypt(string Text);
        /// <summary>Decrypts a stored secret with the MD5 of the EncryptionKey of the settings.</summary>
        string DecryptMd5(string Text);
        /// <summary>Decrypts data with the key given.</summary>
        string DecryptDataWithSecureKey(string Data, string Key);
        /// <summary>The text GZip-compressed, as base64.</summary>
        string GZipCompress(string Text);
        /// <summary>Extracts the zip file into the folder.</summary>
        void UnZipFolder(string ZipPath, string FolderPath);
        /// <summary>An amount in words, led by the currency's full name, the fraction by its decimal name.</summary>
        string ChangeToWordsDynamicTuned(string Amount, string CurrencyCode, string CurrencyFullName, string DecimalName, LoginDTO LoginDTO);
        /// <summary>Rows of a flat query grouped by GroupField into headers that hold their lines.</summary>
        object MultiLevelDTO<T>(IEnumerable<T> Rows, Type HeaderType, Type DetailType, string DetailListName, Type DetailListType, string GroupField);
        /// <summary>The first sheet of an .xlsx file as a JSON list of rows keyed by the headings.</summary>
        string ReadExcelIntoJson(string FilePath, LoginDTO LoginDTO);
    }
}
