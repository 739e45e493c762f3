using System;
using System.Data;
using System.Web;
using System.Web.Services ; 
using BELVANO.WISHCommonFunction ;
using BELVANO.WISHDB;

namespace BELVANO.FNBDAL
{
    /// <summary>
    /// Data access for recipe entry. Each public method picks a stored procedure by method id and
    /// binds its parameters from a positional object array, so the array order the caller builds
    /// must match the indexes used here exactly.
    /// </summary>
    public class clsFB03 : IDAL
	{
		const char FcDivider = '|';
		clsCommonFunctions  FobjCommon = null;
		string FsPropertyID = null;

		///<summary>
		///This Construtor sets the log param values globally
		///</summary>
		///<param name="LobjLogParam">This Contains object passed from the other layer</param>
		public clsFB03(object[] LobjLogParam)
		{
			try
			{
				// The log parameters handed in here are read again later; element 1 of that array
				// is taken as the property id by every method that scopes work to the property.
				FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB03.cs");
			}
			catch(System.Exception e)
			{   
				throw(e);
			}
		}

		#region Load Function
		//=================================
		/// Load ment for Dialog Box to Load
		/// <summary>
		/// This Methods helps to Load the Dialog Data
		/// </summary>
		/// <param name="LobjCon">This Object contains connection</param>
		/// <param name="LobjParam">This Contains object passed from the UI-BLL</param>
		/// <param name="LiMethodID">This Contains Methods Specification information to execute</param>
		/// <param name="LsErrorCode">This Outputs the Error message if Any</param>
		/// <param name="LsErrorMsg">This Outputs the Success message if Not</param>
		/// <returns>DataSet</returns>
		public DataSet LoadDlgData(DBActivity LobjCon, ref object[] LobjParam ,int LiMethodID,ref string LsErrorCode,ref string LsErrorMsg)
		{
			string[] LsTableNames = null;
			DataSet LdsDlg; 
			
			try
			{

				FobjCommon.WriteLog ("LoadDlgData()");
				LdsDlg = new DataSet();
				// The property id is re-read on every call rather than cached at construction, so
				// each call uses whatever the log parameters hold at that moment.
				FsPropertyID = ((object[])FobjCommon.LogParameters)[1].ToString();
				LobjCon.CommandType = CommandType.StoredProcedure;
				switch(LiMethodID)
				{
				// Expects at least eleven entries in LobjParam. Recipe id and lock XML are only
				// bound when non-blank, so a blank value leaves the procedure's own default in
				// place instead of passing an empty string.
				case 0: //Recipe info Details
					LobjCon.SpName="backprocdb..fb03_LoadDlg";
					// ToString is called on the element directly, so a null entry throws here;
					// callers pass empty strings for "not supplied".
					if(LobjParam[0].ToString().Trim()!="")FobjCommon.AddParameters(ref LobjCon, "@recipe_id" ,LobjParam[0] ,SqlDbType.Char);
					if(LobjParam[1].ToString().Trim()!="")FobjCommon.AddParameters(ref LobjCon, "@xmllock" ,LobjParam[1] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@actionmode" ,LobjParam[2] ,SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@errorCode" ,"" ,ParameterDirection.Output,SqlDbType.NVarChar);

					// Paging and sort values are always bound, even when the caller only wants a
					// single recipe, so indexes 3 to 10 must be present.
					FobjCommon.AddParameters(ref LobjCon, "@pageindex" ,LobjParam[3] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@pagesize" ,LobjParam[4] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@conditionfield" ,LobjParam[5] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@pagecondition" ,LobjParam[6] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@sortcondition" ,LobjParam[7] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@sortorder" ,LobjParam[8] ,SqlDbType.NVarChar);

					FobjCommon.AddParameters(ref LobjCon, "@category" ,LobjParam[9] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@getpositem" ,LobjParam[10] ,SqlDbType.NVarChar);
					break;
				// Expects three entries: option, program code and the property whose rates are
				// used, which is passed separately from the current property.
				case 1: //Recipe info Details - Get recipe item and program code
					LobjCon.SpName="backprocdb..fb03_AddRecipeItem";
					FobjCommon.AddParameters(ref LobjCon, "@option" ,LobjParam[0] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@program_code" ,LobjParam[1] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@rate_property_id" ,LobjParam[2] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@errorCode" ,"" ,ParameterDirection.Output,SqlDbType.NVarChar);
					break;
				// Expects twelve entries. Item code and pack id are optional and skipped when
				// blank; item description and the flags are always sent, even when empty.
				case 2: //Browse FBT Item
					LobjCon.SpName="backprocdb..fb20_LoadDlg";
					FobjCommon.AddParameters(ref LobjCon, "@PageIndex" ,LobjParam[0] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@PageSize" ,LobjParam[1] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@ConditionField" ,LobjParam[2] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@PageCondition" ,LobjParam[3] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@SortCondition" ,LobjParam[4] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@SortOrder" ,LobjParam[5] ,SqlDbType.NVarChar);
				
					if(LobjParam[6].ToString().Trim()!="")FobjCommon.AddParameters(ref LobjCon, "@item_code" ,LobjParam[6] ,SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@item_desc" ,LobjParam[7] ,SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@fbt_flag" ,LobjParam[8] ,SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@option" ,LobjParam[9] ,SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@browser" ,LobjParam[10] ,SqlDbType.Char);
					if(LobjParam[11].ToString().Trim()!="")FobjCommon.AddParameters(ref LobjCon, "@pack_id" ,LobjParam[11] ,SqlDbType.Char);

					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@errorCode" ,"" ,ParameterDirection.Output,SqlDbType.NVarChar);
					break;

				case 3: //Browse Recipe Details
					LobjCon.SpName="backprocdb..fb20_Loadrecipedtls";
					FobjCommon.AddParameters(ref LobjCon, "@PageIndex" ,LobjParam[0] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@PageSize" ,LobjParam[1] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@ConditionField" ,LobjParam[2] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@PageCondition" ,LobjParam[3] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@SortCondition" ,LobjParam[4] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@SortOrder" ,LobjParam[5] ,SqlDbType.NVarChar);
				
					if(LobjParam[6].ToString().Trim()!="")FobjCommon.AddParameters(ref LobjCon, "@recipe_id" ,LobjParam[6] ,SqlDbType.Char);

					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@errorCode" ,"" ,ParameterDirection.Output,SqlDbType.NVarChar);
					break;

				// Expects eight entries. A blank start date is left unbound so the procedure
				// applies its own default. No error code output is declared here, unlike the other
				// cases.
				case 4: //Browse Food Menu Mapping
					LobjCon.SpName="backprocdb..fb08q_02_Load";
					FobjCommon.AddParameters(ref LobjCon, "@PageIndex" ,LobjParam[0] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@PageSize" ,LobjParam[1] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@ConditionField" ,LobjParam[2] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@PageCondition" ,LobjParam[3] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@SortCondition" ,LobjParam[4] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@SortOrder" ,LobjParam[5] ,SqlDbType.NVarChar);
				
					// The date is passed as the caller supplied it, so a non-blank value must be
					// convertible to DateTime or the call fails.
					if(LobjParam[6].ToString().Trim()!="")FobjCommon.AddParameters(ref LobjCon, "@start_date" ,LobjParam[6] ,SqlDbType.DateTime);

					FobjCommon.AddParameters(ref LobjCon, "@recipe_id" ,LobjParam[7] ,SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.NVarChar);
					break;

				// This case runs in a different database from the others and returns no error code
				// output.
				case 5: //Browse Property Search
					LobjCon.SpName="sprocdb..gb_SelectProperty";
					FobjCommon.AddParameters(ref LobjCon, "@pageindex" ,LobjParam[0] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@pagesize" ,LobjParam[1] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@conditionfield" ,LobjParam[2] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@pagecondition" ,LobjParam[3] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@sortcondition" ,LobjParam[4] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@sortorder" ,LobjParam[5] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.NVarChar);
					break;
				// Expects six paging and sort entries only; like cases 4 and 5 it declares no
				// error code output.
				case 6: //Browse Recipe
					LobjCon.SpName="backprocdb..fb03_RecipeList";
					FobjCommon.AddParameters(ref LobjCon, "@PageIndex" ,LobjParam[0] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@PageSize" ,LobjParam[1] ,SqlDbType.Int);
					FobjCommon.AddParameters(ref LobjCon, "@ConditionField" ,LobjParam[2] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@PageCondition" ,LobjParam[3] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@SortCondition" ,LobjParam[4] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@SortOrder" ,LobjParam[5] ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.NVarChar);
					break;

				}
				// An unknown method id matches no case, so no procedure name or parameters are set
				// before this call.
				FobjCommon.Execute(ref LobjCon,ref LdsDlg);
				// A nonzero return status is read as failure, and the code comes from the
				// @errorCode output parameter; cases 4 to 6 declare no such parameter, so their
				// code is the return status itself.
				if(LobjCon.ReturnStatus!=0)
				{
					LsErrorCode 	= 	LobjCon.OutputParameters.Contains("@errorCode") ? LobjCon.OutputParameters["@errorCode"].Value.ToString() : LobjCon.ReturnStatus.ToString();
				}
		
				// Passing null means no table-name list is supplied to the renaming step.
				LdsDlg = FobjCommon.ReNameLockTable(LdsDlg, LsTableNames);
			}
			catch(System.Exception e)
			{   
				FobjCommon.WriteLog("LoadDlgData()", e.Source.ToString(), e.Message.ToString());
				throw(e);
			}	
			finally
			{
				// Setting the parameter to null only clears the local reference; the caller's
				// connection object is unaffected.
				LobjCon = null;
			}		
			return LdsDlg;
		}

		/// <summary>
		/// Method used for getting the Browser Data
		/// </summary>
		/// <param name="LobjCon"></param>
		/// <param name="LobjParam"></param>
		/// <param name="LiMethodID"></param>
		/// <param name="LsErrorCode"></param>
		/// <param name="LsErrorMsg"></param>
		/// <returns></returns>
		public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam ,int LiMethodID,ref string LsErrorCode,ref string LsErrorMsg)
		{
			return null;
		}
		#endregion	
		
		public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
		{
			return false;
		}

		
		/// <summary>
		/// Method Used for Insert/Update
		/// </summary>
		/// <param name="LobjCon">This object contains the database connection</param>
		/// <param name="LiMethodID">This contains the stored procedure ID or Programmatic condition ID</param>
		/// <param name="LsXmlData">This having the Xml Data array</param>
		/// <param name="LsStatusMsg">This is Output Parameter which contains the succes/error message</param>
		/// <returns>DataSet</returns>
		public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string [] LsXmlData, ref string LsStatusMsg)
		{
			DataSet LdsProduct = null;
									
			try
			{
				FobjCommon.WriteLog("SaveXMLData()");				
				LdsProduct = new DataSet();
				LobjCon.CommandType = CommandType.StoredProcedure;
				FsPropertyID = ((object[])FobjCommon.LogParameters)[1].ToString();

				switch(LiMethodID)
				{
				// Expects five XML strings in order: header, detail lines, directions, transaction
				// log and property list. The property id is not sent separately for this case.
				case 0: //Recipe Entry - Save Details Information
					
					LobjCon.SpName ="backprocdb..fb03_Save";

					FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderData" ,LsXmlData[0] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@xmlData" ,LsXmlData[1] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@directions" ,LsXmlData[2] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@xmltranslog" ,LsXmlData[3] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@xmlPropertylist" ,LsXmlData[4] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@errorCode" ,"", ParameterDirection.Output, SqlDbType.VarChar); 

					break;
				// Expects the recipe XML at index 0 and the user id at index 1. The output
				// parameter here is named @error_code, not @errorCode.
				case 1: //Recipe Batch Entry - download fnb recipe

					LobjCon.SpName = "backprocdb..fb03_download_recipe";

					FobjCommon.AddParameters(ref LobjCon, "@xml_data", LsXmlData[0], SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@user_id", LsXmlData[1], SqlDbType.NVarChar);					
					FobjCommon.AddParameters(ref LobjCon, "@property_id", FsPropertyID, SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@error_code", "", ParameterDirection.Output, SqlDbType.VarChar); 

					break;
				// Same layout as case 0 minus the property list, with the current property id sent
				// explicitly.
				case 2: //Excel Upload - Save FNB Recipe data

					LobjCon.SpName="backprocdb..fb03_Save_Excel";

					FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderData" ,LsXmlData[0] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@xmlData" ,LsXmlData[1] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@directions" ,LsXmlData[2] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@xmltranslog" ,LsXmlData[3] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@errorCode" ,"" ,ParameterDirection.Output, SqlDbType.VarChar); 

					break;
				}
				FobjCommon.Execute(ref LobjCon,ref LdsProduct);
				// On failure the status message is read from the output that the case registered:
				// @error_code for case 1, @errorCode for the others.
				if(LobjCon.ReturnStatus!=0)
				{
					LsStatusMsg = LobjCon.OutputParameters[LiMethodID == 1 ? "@error_code" : "@errorCode"].Value.ToString();
				}
				LdsProduct	= FobjCommon.ReNameLockTable(LdsProduct,null);
			}
			catch(System.Exception e)
			{   
				FobjCommon.WriteLog("SaveXMLData()", e.Source.ToString(), e.Message.ToString());
				throw(e);
			}
			finally
			{
				LobjCon = null;
			}
			return LdsProduct;
		}

		
		public bool SaveRecord(DBActivity con, DataSet ds, string SaveMode, ref string StatusMsg)
		{
			return false;
		}
		
		/// <summary>
		/// Method used for inserting the Records
		/// </summary>
		/// <param name="LobjCon">Object used for Connection</param>
		/// <param name="LobjParam">Object contain the all input parameters</param>
		/// <param name="SaveMode">Saving Mode - Insert or Update</param>
		/// <param name="StatusMsg">OUTPUT - Status message</param>
		/// <returns></returns>
		public DataSet SaveRecord(DBActivity LobjCon, ref object[] LobjParam, string SaveMode, ref string StatusMsg)
		{
			return  null;
		}

		/// <summary>
		/// Methods for Deleting the Record-Header Level
		/// </summary>
		/// <param name="con"></param>
		/// <param name="keys"></param>
		/// <param name="StatusMsg"></param>
		/// <returns></returns>
		public bool DeleteRecord(DBActivity con, string keys, ref string StatusMsg)
		{
			return false;
		}

		/// <summary>
		/// Method for Deleting the Record-Detail Level
		/// </summary>
		/// <param name="LobjCon"></param>
		/// <param name="LobjParam"></param>
		/// <param name="LiMethodID"></param>
		/// <param name="LsErrorCode"></param>
		/// <param name="LsErrorMsg"></param>
		/// <returns></returns>
		public bool DeleteRecord(DBActivity LobjCon, ref object[] LobjParam ,int LiMethodID,ref string LsErrorCode,ref string LsErrorMsg)
		{
			bool flag = false;
			
			try
			{
				FobjCommon.WriteLog("DeleteRecord()");
				LobjCon.CommandType = CommandType.StoredProcedure;				
				FsPropertyID = ((object[])FobjCommon.LogParameters)[1].ToString();

				switch(LiMethodID)
				{
				case 0: //Recipe Entry - Delete Recipe

					LobjCon.SpName ="backprocdb..fb03_Delete";

					FobjCommon.AddParameters(ref LobjCon, "@recipe_id" ,LobjParam[0] ,SqlDbType.Char); 	
					FobjCommon.AddParameters(ref LobjCon, "@user_id" ,LobjParam[1] ,SqlDbType.Char); 	
					FobjCommon.AddParameters(ref LobjCon, "@date_bussiness" ,LobjParam[2] ,SqlDbType.DateTime); 
					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.Char); 
					// Expects four entries: recipe id, user id, business date and an XML payload.
					FobjCommon.AddParameters(ref LobjCon, "@xmldata" ,LobjParam[3] ,SqlDbType.NText); 
					FobjCommon.AddParameters(ref LobjCon, "@errorCode" ,"" ,ParameterDirection.Output, SqlDbType.VarChar); 
			
					break;
				
				}
				flag = FobjCommon.Execute(ref LobjCon);
				// Unlike the load and save methods, only a positive return status counts as
				// failure; zero and negative values are reported as success.
				if(LobjCon.ReturnStatus > 0)
				{
					flag = false;
					// The error code is appended after a "|" separator to whatever the caller
					// already holds, so repeated failures build up a pipe-separated list.
					if(LobjCon.OutputParameters.Count > 0)
					{
						LsErrorCode = LsErrorCode+FcDivider+LobjCon.OutputParameters["@errorCode"].Value.ToString();
					}
				}
				else
				{
					flag = true;
				}
			}
			catch(System.Exception e)
			{   
				FobjCommon.WriteLog("DeleteRecord()", e.Source.ToString(), e.Message.ToString());
				throw(e);
			}
			finally
			{
				
			}
			return flag;
		}


		
	}
}
