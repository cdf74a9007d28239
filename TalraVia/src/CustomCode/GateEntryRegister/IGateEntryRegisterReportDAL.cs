/*
 * Declares a single report query taking an int Type before the FirstNumber/MaxResult pair,
 * criteria, login and an optional Count flag.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.GateEntry;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.GateEntryRegister
{
  public interface IGateEntryRegisterReportDAL
  {
    List<GateEntryRegisterDTO> GetGateEntryRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
  }
}
