using System;
using System.Data;
using System.Web;
using System.Web.Services ; 
using BELVANO.WISHCommonFunction ;
using BELVANO.WISHDB;

namespace BELVANO.FNBDAL
{
    /// <summary>
    /// Data access for beverage stock: loads the stock dialog, saves stock XML and deletes stock
    /// entries through stored procedures.
    /// </summary>
    public class clsFB10 : IDAL
	{
		const char FcDivider = '|';
		clsCommonFunctions  FobjCommon = null;
		string FsPropertyID = null;
		
		///<summary>
		///This Construtor sets the log param values globally
		///</summary>
		///<param name="LobjLogParam">This Contains object passed from the other layer</param>
		public clsFB10(object[] LobjLogParam)
		{
			try
			{
				FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB10.cs");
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
				FobjCommon.WriteLog("LoadDlgData()");
				LdsDlg = new DataSet();
				// Element 1 of the log parameters is taken as the current property id.
				FsPropertyID = ((object[])FobjCommon.LogParameters)[1].ToString();
				LobjCon.CommandType = CommandType.StoredProcedure;
				
				switch(LiMethodID)
				{
				// Expects eight entries. Stock date, department and group are always sent; item,
				// pack and lock XML are skipped when blank so the procedure's defaults apply.
				case 0: //Beverage Stock
					LobjCon.SpName="backprocdb..fb10_LoadDlg";
			
					FobjCommon.AddParameters(ref LobjCon, "@actionmode" ,LobjParam[0] ,SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@option" ,LobjParam[1] ,SqlDbType.Char);
					// Index 2 is bound as a DateTime, so an empty string there must be accepted by
					// the parameter helper or the call fails.
					FobjCommon.AddParameters(ref LobjCon, "@stock_date" ,LobjParam[2] ,SqlDbType.DateTime);
					FobjCommon.AddParameters(ref LobjCon, "@stock_dept" ,LobjParam[3] ,SqlDbType.Char);
					FobjCommon.AddParameters(ref LobjCon, "@fnb_group_id" ,LobjParam[4] ,SqlDbType.Char);
					if(LobjParam[5].ToString().Trim()!="")FobjCommon.AddParameters(ref LobjCon, "@item_id" ,LobjParam[5] ,SqlDbType.Char);
					if(LobjParam[6].ToString().Trim()!="")FobjCommon.AddParameters(ref LobjCon, "@pack_id" ,LobjParam[6] ,SqlDbType.Char);
					if(LobjParam[7].ToString().Trim()!="")FobjCommon.AddParameters(ref LobjCon, "@xmllock" ,LobjParam[7] ,SqlDbType.NText);
					FobjCommon.AddParameters(ref LobjCon, "@property_id" ,FsPropertyID ,SqlDbType.NVarChar);
					FobjCommon.AddParameters(ref LobjCon, "@errorCode" ,"" ,ParameterDirection.Output,SqlDbType.NVarChar);


					break;
				}

				FobjCommon.Execute(ref LobjCon,ref LdsDlg);
				// Any nonzero return status is reported through LsErrorCode.
				if(LobjCon.ReturnStatus!=0)
				{
					LsErrorCode 	= 	LobjCon.OutputParameters["@errorCode"].Value.ToString();
				}
		
				LdsDlg = FobjCommon.ReNameLockTable(LdsDlg, LsTableNames);
			}
			catch(System.Exception e)
			{   
				FobjCommon.WriteLog("LoadDlgData()", e.Source.ToString(), e.Message.ToString());
				throw(e);
			}	
			finally
			{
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

				// There is no method id switch here, so every call saves through the same
				// procedure whatever LiMethodID is. No property id is passed, so the XML has to
				// carry any property scoping.
				LobjCon.SpName = "backprocdb..fb10_Save";
					
				// Expects at least two XML strings: header at index 0 and detail lines at index 1.
				FobjCommon.AddParameters(ref LobjCon, "@xmlHeaderData", LsXmlData[0], SqlDbType.NText);
				FobjCommon.AddParameters(ref LobjCon, "@xmlData", LsXmlData[1], SqlDbType.NText);				
				FobjCommon.AddParameters(ref LobjCon, "@errorCode", "", ParameterDirection.Output, SqlDbType.VarChar);

				FobjCommon.Execute(ref LobjCon,ref LdsProduct);
				if(LobjCon.ReturnStatus!=0)
				{
					LsStatusMsg = LobjCon.OutputParameters["@errorCode"].Value.ToString();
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
				// The whole delete request travels as one XML string at index 0; no property id
				// parameter is bound, even though it was just read.
				case 0: //Beverage Stock - Delete Beverage

					LobjCon.SpName ="backprocdb..fb10q_Delete";

					FobjCommon.AddParameters(ref LobjCon, "@xmldata" ,LobjParam[0] ,SqlDbType.NText); 
					FobjCommon.AddParameters(ref LobjCon, "@errorCode" ,"" ,ParameterDirection.Output, SqlDbType.VarChar); 
					break;
				
				}
				flag = FobjCommon.Execute(ref LobjCon);
				// Only a positive status counts as failure. The error code is appended after "|"
				// to the existing LsErrorCode rather than replacing it.
				if(LobjCon.ReturnStatus > 0)
				{
					flag = false;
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
