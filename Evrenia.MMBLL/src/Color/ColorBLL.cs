using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.Color;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;


namespace Evrenia.MMBLL.Color
{
    /// <summary>
    /// This class implements IColorBLL Interface's  methods.
    /// </summary>
    public class ColorBLL : IColorBLL
    {


        /// <summary>
        /// This method is used to get  Id,Code & Name from  TColor by using Criteria
        /// </summary>
        /// <param name="CriteriaDTO">it takes Criteria JSON string as input parameter </param>
        /// <param name="LoginDTO">it's a Login Parameter</param>
        /// <returns>Returns List Of Color </returns>
        public string GetSelectListColor(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericDal = new GenericNhibernateFrameDAL();
            IEnumerable<ColorPicklistDTO> ColorList = null;
            try
            {
                // The paging window comes from the common config, and Convert.ToInt32 throws if
                // either setting is missing or is not a number.
                int FromNumber = Convert.ToInt32(CommonFunction.ReadValueFromCommonConfig("FromNumber"));
                int ToNumber = Convert.ToInt32(CommonFunction.ReadValueFromCommonConfig("ToNumber"));
                List<TalraVia.Poco.Color> ListColor = new List<TalraVia.Poco.Color>();
                // Only Id, Code and Name are loaded, which are the fields the picklist conversion
                // needs.
                ListColor = GenericDal.GetGenericCriteriaLoadFields<TalraVia.Poco.Color>("Id,Code,Name", FromNumber, ToNumber, LoginDTO, CriteriaDTO, null);
                ColorList = CommonFunction.GenericConversionPocoListToPicklist<ColorPicklistDTO>(ListColor);
                return CommonFunction.SerializeJson<IEnumerable<ColorPicklistDTO>>(ColorList);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing the locals in finally only drops these references. The returned JSON
                // string is unaffected.
                CommonFunction = null;
                GenericDal = null;
                ColorList = null;
            }


        }

    }
}
