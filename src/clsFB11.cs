using System;
using System.Data;
using System.Web;
using System.Web.Services ; 
using BELVANO.WISHCommonFunction ;
using BELVANO.WISHDB;

namespace BELVANO.FNBDAL
{
    /// <summary>
    /// Beverage stock browse listing. Only LoadBrwData does any work; the other interface members
    /// return null or false.
    /// </summary>
    public class clsFB11 : IDAL
	{
		clsCommonFunctions  FobjCommon = null;
		
		///<summary>
		///This Construtor sets the log param values globally
		///</summary>
		///<param name="LobjLogParam">This Contains object passed from the other layer</param>
		public clsFB11(object[] LobjLogParam)
		{
			try
			{
				FobjCommon = new clsCommonFunctions(LobjLogParam, "FNBDAL.clsFB11.cs");
			}
			catch(System.Exception e)
			{   
				throw(e);
			}
		}        
		
		#region Load Function
		//=================================

		/// Load ment for   Box to Load
		/// <summary>
		/// This Methods helps to Load the Dialog Data
		/// </summary>
		/// <param name="LobjCon">This Object contains connection</param>
		/// <param name="LobjParam">This Contains object passed from the UI-BLL</param>
		/// <param name="LiMethodID">This Contains Methods Specification information to execute</param>
		/// <param name="LsErrorCode">This Outputs the Error message if Any</param>
		/// <param name="LsErrorMsg">This Outputs the Success message if Not</param>
		/// <returns>DataSet</returns>
		public DataSet LoadBrwData(DBActivity LobjCon, ref object[] LobjParam ,int LiMethodID,ref string LsErrorCode,ref string LsErrorMsg)
		{
			DataSet LdsBrw; 
			
			try
			{
				FobjCommon.WriteLog("LoadBrwData()");
				
				LdsBrw = new DataSet();
				string[] LsTableNames = null;

				LobjCon.CommandType = CommandType.StoredProcedure;			

				LobjCon.SpName="backprocdb..fb11_LoadBrw";

				// Expects fourteen entries in this order: paging and sort values first, then
				// department, item, pack, date range, unit, item type and user.
				FobjCommon.AddParameters(ref LobjCon,"@pageindex",LobjParam[0],SqlDbType.Int);
				FobjCommon.AddParameters(ref LobjCon,"@pagesize",LobjParam[1],SqlDbType.Int);
				FobjCommon.AddParameters(ref LobjCon,"@conditionfield",LobjParam[2],SqlDbType.VarChar);
				FobjCommon.AddParameters(ref LobjCon,"@pagecondition",LobjParam[3],SqlDbType.VarChar);
				FobjCommon.AddParameters(ref LobjCon,"@sortcondition",LobjParam[4],SqlDbType.VarChar);
				FobjCommon.AddParameters(ref LobjCon,"@sortorder",LobjParam[5],SqlDbType.VarChar);

				FobjCommon.AddParameters(ref LobjCon,"@dept_id",LobjParam[6],SqlDbType.Char);
				FobjCommon.AddParameters(ref LobjCon,"@item_id",LobjParam[7],SqlDbType.Char);
				FobjCommon.AddParameters(ref LobjCon,"@pack_id",LobjParam[8],SqlDbType.Char);
				FobjCommon.AddParameters(ref LobjCon,"@date_from",LobjParam[9],SqlDbType.DateTime);
				FobjCommon.AddParameters(ref LobjCon,"@date_to",LobjParam[10],SqlDbType.DateTime);
				FobjCommon.AddParameters(ref LobjCon,"@user_unit_id",LobjParam[11],SqlDbType.Char);
				FobjCommon.AddParameters(ref LobjCon,"@item_type",LobjParam[12],SqlDbType.Char);
				FobjCommon.AddParameters(ref LobjCon,"@user_id",LobjParam[13],SqlDbType.Char);
				// The property id comes from the connection object here, not from the log
				// parameters as in the other classes.
				FobjCommon.AddParameters(ref LobjCon,"@property_id",LobjCon.PropertyId,SqlDbType.Char);	

						   												
				FobjCommon.Execute(ref LobjCon,ref LdsBrw);
				
				// Only the first two of the four slots are filled; the two result tables are named
				// BrwData and NoOfRecord, in that order.
				LsTableNames = new string[4];
				LsTableNames[0] = "BrwData";
				LsTableNames[1] = "NoOfRecord";
				 
				LdsBrw = FobjCommon.ReNameLockTable(LdsBrw,LsTableNames);
					
				return LdsBrw;
			}
			catch(Exception e)
			{
				throw(e);
			}
			finally
			{
				// Only the local reference is cleared; the instance can browse again.
				LobjCon = null;
			}
		}
	
		
		
		public bool SaveXMLData(DBActivity LobjCon, int LiMethodID, string LsXmlData, int LiRowCount, string LsTaxXML, ref string LsStatusMsg)
		{
			return false;
		}

		
		public DataSet SaveXMLData(DBActivity LobjCon, int LiMethodID, string [] LsXmlData, ref string LsStatusMsg)
		{
			return null;
		}
		
		public bool SaveRecord(DBActivity con, DataSet ds, string SaveMode, ref string StatusMsg)
		{
			return false;
		}

		public DataSet SaveRecord(DBActivity LobjCon, ref object[] LobjParam, string SaveMode, ref string StatusMsg)
		{
			return  null;
		}

		
		public bool DeleteRecord(DBActivity con, string keys, ref string StatusMsg)
		{
			return false;
		}

		public bool DeleteRecord(DBActivity LobjCon, ref object[] LobjParam ,int LiMethodID,ref string LsErrorCode,ref string LsErrorMsg)
		{
			return false;
		}
		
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
			return null;
		}

		#endregion			
	}
}
