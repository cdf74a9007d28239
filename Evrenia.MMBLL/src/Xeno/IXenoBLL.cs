/*
 * Contract for Xeno customer accounts and orders, where every save takes an API key and returns a
 * string.
 */
using TalraVia.DTO.Xeno;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.Xeno
{
    public interface IXenoBLL
    {
        string XenoAccountSave(string APIKey, XenoCustomerDataDTO XenoCustomerDataDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Converts a CustomerAccountDTO into a XenoCustomerDataDTO without needing an API key.
        /// </summary>
        XenoCustomerDataDTO MapXenoAccount(CustomerAccountDTO CustomerAccountDTO, LoginDTO LoginDTO);
        string SaveCustomerAccount(string APIKey, CustomerAccountDTO CustomerAccountDTO, LoginDTO LoginDTO);
        string XenoSaveOrder(string APIKey, XenoOderInputDTO XenoOderInputDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Order save that takes the V2 input DTO instead of XenoOderInputDTO.
        /// </summary>
        string V2XenoSaveOrder(string APIKey, V2XenoOrderInputDTO XenoOrderInputDTO, LoginDTO LoginDTO);
    }
}
