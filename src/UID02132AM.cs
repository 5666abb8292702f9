/*
 * Business logic for one user panel that reads and maintains AVLMTBM rows keyed by ITEM_NO plus
 * VEN_CODE, where rows being added or updated must first pass lookups against PARTBLM and VENRTBM.
 * Callers build the object, set the Trans, ZZLiveBlock and ZZLOGON_ID it inherits from BLogic, and
 * call Initialize to pass them on to the helper objects. After that they call Search, Retrieves,
 * AddNew, Update or Delete. Each of those five first asks _DocsPermission for the matching right
 * on UID02132A. Problems found are reported by adding LogisticException entries to the entity's
 * Exceptions. Query builders and result lists sit in shared fields that every query rebuilds, and
 * lookups set _DataPermission.TABLE_NAME to their own table just before handing it their
 * condition.
 */
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using System;
using System.Collections.Generic;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Every public method takes a UID02132AE and returns that same instance, filling in values,
    /// DATA_STATUS_CODE and Exceptions in place. Callers tell success from failure by checking
    /// Exceptions.Count.
    /// </summary>
    public class UID02132AM:BLogic
    {
        /// <summary>
        /// Tag passed to every ZZTrace.Debug call in the class, so trace lines can be traced back
        /// to this panel.
        /// </summary>
        private const string ZFILE_NAME = "UID02132AM";
        private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Scratch query builder shared by Verify, Retrieves, AddNew, Update and Delete. Each query
		/// assigns a fresh CriteriaRetrieve here before use, so no criteria carry over from one
		/// query to the next.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
        /// <summary>
        /// Rows from the latest untyped lookup. Only element 0 is read, and those lookups ask for
        /// Top = 1.
        /// </summary>
        private List<EntityObject> objEntityContainer;
        /// <summary>
        /// Root condition of the query being built. It is always taken from NewCondition on the
        /// current objRetrieveEntity, so it is reassigned every time that field is.
        /// </summary>
        private Condition objCondition;
		/// <summary>
		/// Supplies the per-field values used by Default. Its UID_CODE is fixed in the constructor.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
        /// <summary>
        /// Row-level permission helper shared by all queries. Its TABLE_NAME starts at AVLMTBM
        /// after Initialize and changes as PARTBLM and VENRTBM are queried.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        /// <summary>
        /// Answers the ACCESS, ADDNEW, UPDATE and DELETE rights checked at the top of the five data
        /// entry points.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Read only for the ZZOrderByAsc flag, which sets the sort direction in Retrieves.
        /// </summary>
        private ZZSetting _Setting = new ZZSetting();
		/// <summary>
		/// Formats the audit timestamps into the UZADD_DATE and UZCHG_DATE strings.
		/// </summary>
		private XConvert _Convert = new XConvert();

        //---------------------------------CONS_START
        public UID02132AM()
        {
            // objDefault reads its values under this panel code, the same code used in the
            // permission checks.
            objDefault.UID_CODE = "UID02132A";
        }

        /// <summary>
        /// Copies the inherited Trans, ZZLiveBlock and ZZLOGON_ID into each helper. It must
        /// therefore run after those are set and before any query method; otherwise the helpers run
        /// without a transaction or user.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = ZZLiveBlock;
            objDefault.Trans = Trans;
            objDefault.ZZLOGON_ID = ZZLOGON_ID;
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
            _DataPermission.ZZLiveBlock = ZZLiveBlock;
            _DataPermission.Trans = Trans;
            _DataPermission.TABLE_NAME = "AVLMTBM";
            _DataPermission.ZZLOGON_ID = ZZLOGON_ID;
            // Computes the AVLMTBM access rights once at start-up. AddNew repeats this call after
            // setting TABLE_NAME back, so that its ACCESS_AUTH values belong to AVLMTBM.
            _DataPermission.DataAccessRight();
            _DocsPermission.ZZLiveBlock = ZZLiveBlock;
            _DocsPermission.Trans = Trans;
            _Setting.ZZLOGON_ID = ZZLOGON_ID;
            _Setting.Trans = Trans;
        }


        /// <summary>
        /// Validates one entity for AddNew and Update without writing anything. It collects every
        /// problem as an exception instead of stopping at the first one. When a lookup succeeds, it
        /// replaces the typed key with the value stored in the referenced table.
        /// </summary>
        public UID02132AE Verify(UID02132AE _Entity)
		{
			// Trim runs before any null check, so a null ITEM_NO or VEN_CODE throws
			// NullReferenceException here. STATUS_CODE is checked as given, without trimming.
			_Entity.ITEM_NO = _Entity.ITEM_NO.Trim();
			_Entity.VEN_CODE = _Entity.VEN_CODE.Trim();
			
			// All three required-field checks run, so one call can report up to three DataMiss
			// entries at once.
			if (Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				_Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));
			}
			if (Util.IsNullOrEmpty(_Entity.VEN_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataMiss", ""));
			}
			if (Util.IsNullOrEmpty(_Entity.STATUS_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("STATUS_CODE", "DataMiss", ""));
			}
			
			// Only a non-empty ITEM_NO is looked up. A PARTBLM row that is missing, or returned
			// but not Verified, gives DataNotFd. A match copies the stored ITEM_NO back onto the
			// entity.
			if(Util.IsNullOrEmpty(_Entity.ITEM_NO) == false)
            {
			    objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals(PARTBLMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
                // TABLE_NAME is set right before AccessCondition, so the permission condition is
                // built for PARTBLM rather than for whichever table the previous query used.
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
    			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
    			if (objEntityContainer.Count == 0)
    			{
    			    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
    			}
                else
                {
                    PARTBLMEntity oSelEntity = (PARTBLMEntity)objEntityContainer[0];
		            if(oSelEntity.Verified)
		            {
		                _Entity.ITEM_NO = oSelEntity.ITEM_NO;
		            }
                    else
                    {
					    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
		        }
            }
			if(Util.IsNullOrEmpty(_Entity.ITEM_NO) == false)
            {
			    objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals(PARTBLMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
    			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
    			if (objEntityContainer.Count == 0)
    			{
    			    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
    			}
                else
                {
                    PARTBLMEntity oSelEntity = (PARTBLMEntity)objEntityContainer[0];
		            if(oSelEntity.Verified)
		            {
		                _Entity.ITEM_NO = oSelEntity.ITEM_NO;
		            }
                    else
                    {
					    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
                    }
		        }
            }
			// Same pattern against VENRTBM. A missing or unverified vendor adds DataNotFd on
			// VEN_CODE, and a match copies back the stored VEN_CODE.
			if(Util.IsNullOrEmpty(_Entity.VEN_CODE) == false)
            {
			    objRetrieveEntity = new CriteriaRetrieve(typeof(VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals(VENRTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
    			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
    			if (objEntityContainer.Count == 0)
    			{
    			    _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataNotFd", _Entity.VEN_CODE));
    			}
                else
                {
                    VENRTBMEntity oSelEntity = (VENRTBMEntity)objEntityContainer[0];
		            if(oSelEntity.Verified)
		            {
		                _Entity.VEN_CODE = oSelEntity.VEN_CODE;
		            }
                    else
                    {
					    _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataNotFd", _Entity.VEN_CODE));
                    }
		        }
            }
		    return _Entity;
        }

        /// <summary>
        /// Builds a new list in input order. The elements are the same entity objects that were
        /// passed in, each changed in place by the single-entity Verify.
        /// </summary>
        public List<UID02132AE> Verify(List<UID02132AE> _Entitys)
        {
            List<UID02132AE> objUID02132AEs = new List<UID02132AE>();
            foreach (UID02132AE _UID02132AE in _Entitys)
            {
                objUID02132AEs.Add(Verify(_UID02132AE));
            }
			return objUID02132AEs;
        }


        /// <summary>
        /// Passes each editable field through objDefault.getDefault together with its current value
        /// and stores whatever comes back. No validation or database access happens here.
        /// </summary>
        public UID02132AE Default(UID02132AE _Entity)
        {
            _Entity.ITEM_NO = objDefault.getDefault("ITEM_NO", _Entity.ITEM_NO);
            _Entity.ITEM_NAME01 = objDefault.getDefault("ITEM_NAME01", _Entity.ITEM_NAME01);
            _Entity.ITEM_NAME02 = objDefault.getDefault("ITEM_NAME02", _Entity.ITEM_NAME02);
            _Entity.VEN_CODE = objDefault.getDefault("VEN_CODE", _Entity.VEN_CODE);
            _Entity.VEN_NAME01 = objDefault.getDefault("VEN_NAME01", _Entity.VEN_NAME01);
            _Entity.CERT_DATE = objDefault.getDefault("CERT_DATE", _Entity.CERT_DATE);
            _Entity.CERT_NO = objDefault.getDefault("CERT_NO", _Entity.CERT_NO);
            _Entity.STATUS_CODE = objDefault.getDefault("STATUS_CODE", _Entity.STATUS_CODE);
		    return _Entity;
        }

		/// <summary>
		/// Returns a new list in input order holding the same entity objects, each changed in place
		/// by the single-entity Default.
		/// </summary>
		public List<UID02132AE> Default(List<UID02132AE> _Entitys)
		{
			List<UID02132AE> objUID02132AEs = new List<UID02132AE>();
			foreach (UID02132AE _UID02132AE in _Entitys)
			{
				objUID02132AEs.Add(Default(_UID02132AE));
			}
			return objUID02132AEs;
		}


		/// <summary>
		/// Runs the panel's configured query QID02132A with up to three caller filters. It fills a
		/// Wxf grid with one record per result row and hands the grid back on _Entity.Wxf. Each
		/// record also gets a PK_DATA string built from its key columns.
		/// </summary>
		public UID02132AE Search(XEventArgs objEventArgs, UID02132AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02132A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02132A", "NotAccessRight", ""));
                return _Entity;
            }
			
			ZZSQLStatement oStmt = new ZZSQLStatement();
			oStmt.Trans = Trans;
            oStmt.UID_CODE = "UID02132A";
            oStmt.ZZLiveBlock = ZZLiveBlock;
			// Restrict is set one higher than the row limit that QueryRows is given further down.
			oStmt.Restrict = objEventArgs.Top + 1;
            oStmt.Process("QID02132A");
            ZZQLite objZZQLite = oStmt.oZZQLite;
			// Filters come in pairs from the event data: T1 with V1, T2 with V2, T3 with V3. All
			// three pairs are added whatever they contain.
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            // Make must come after the AddXWhereClause calls, because SQLStatement is read from
            // the builder straight after it.
            objZZQLite.Make();

            QueryRows drRow = new QueryRows(Trans);
            drRow.CommandText = objZZQLite.SQLStatement;
            drRow.Top = objEventArgs.Top;
            drRow.Open();

            Wxf objWxf = new Wxf();
            // The grid columns are declared from AttributeMappings, in that order, before any
            // record is added.
            objWxf.XDeclareStart();
            foreach (AttributeMapping objAttributeMapping in objZZQLite.AttributeMappings)
            {
                objWxf.XDeclare(objAttributeMapping);
            }
            objWxf.XDeclareFinal();
            ZZCOLUMN oZZDefault = new ZZCOLUMN();
            oZZDefault.Trans = Trans;
            string sPK_DATA;
            // Each pass adds one grid record and fills it column by column. PK_DATA is reset first
            // so that key text never carries over between rows.
            while (!drRow.EOF)
            {
                sPK_DATA = "";
                objWxf.AddNew();
                int iIndex = 0;
                foreach (AttributeMapping objAttributeMapping in objZZQLite.AttributeMappings)
                {
                    // The value at position iIndex is paired with the mapping at the same
                    // position, which relies on the query's column order matching
                    // AttributeMappings.
                    object oValue = drRow[iIndex] ;
                    objWxf[objAttributeMapping.Name] = oValue;
					// getDefault is called with the current table and column before PK_COLUMN_BIT
					// is read, so the bit is re-read for every column.
					oZZDefault.getDefault(objAttributeMapping.TableName,objAttributeMapping.ColumnName);
                    if (oZZDefault.PK_COLUMN_BIT)
                    {
                        if (sPK_DATA != "")
                        {
                            sPK_DATA = sPK_DATA + "|"; 
                        }
                        // Key columns are joined with "|", each Base64-encoded as "COLUMN=value".
                        // For example, ITEM_NO A1 and VEN_CODE V9 give Base64("ITEM_NO=A1") + "|"
                        // + Base64("VEN_CODE=V9"). Base64 keeps "|" and "=" inside values from
                        // breaking the format.
                        sPK_DATA = sPK_DATA + ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + oValue);
                    }
                    iIndex++;
                }
                objWxf.PK_DATA = sPK_DATA;
                objWxf.Update();
                drRow.MoveNext();
            }
            // The reader is closed only after the last row has been copied into the grid.
            drRow.Close();
            _Entity.Wxf = objWxf;

            return _Entity;
        }

		
        /// <summary>
        /// Loads a single AVLMTBM record into the entity, chosen by UDEF_CODE: first, last, next,
        /// previous, cancel, lookup, active tab, or an exact-key default. The record is then
        /// enriched with names from PARTBLM and VENRTBM. Results are sorted by ITEM_NO and then
        /// VEN_CODE, so "next" and "previous" mean the neighbouring key pair in that order.
        /// </summary>
        public UID02132AE Retrieves(XEventArgs objEventArgs, UID02132AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02132A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02132A", "NotAccessRight", ""));
                return _Entity;
            }
			
			List<UID02132AE> objUID02132AEs = new List<UID02132AE>();
			
			objRetrieveEntity = new CriteriaRetrieve(typeof(AVLMTBMEntity));
			objRetrieveEntity.Top = objEventArgs.Top;
			objCondition = objRetrieveEntity.NewCondition();
            // The direction flag flips every comparison and sort below. Ascending navigation uses
            // greater-than for NEXT; descending uses less-than.
            bool lOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES"); 
			switch (objEventArgs.UDEF_CODE)
			{
				case "FIRST":
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.ITEM_NO, lOrderByAsc); 
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.VEN_CODE, lOrderByAsc);
                    break;
				case "LAST":
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.ITEM_NO, !lOrderByAsc); 
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.VEN_CODE, !lOrderByAsc);
                    break;
				case "NEXT":
                    // With P_DATA empty, NEXT is keyed on the current ITEM_NO and VEN_CODE pair.
                    if (_Entity.P_DATA == "") 
                    {
                        if (lOrderByAsc)
                        { 
					        // One sub-condition covers a later ITEM_NO, the other the same ITEM_NO
					        // with a later VEN_CODE. For example, ascending from (A1, V5), the
					        // first covers A2 onward and the second covers A1 with V6 onward. The
					        // sort then puts (A1, V6) ahead of A2.
					        objCondition.NewCondition().GreaterThan(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
					        Condition objSameItem = objCondition.NewCondition();
					        objSameItem.Equals(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
					        objSameItem.GreaterThan(AVLMTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                        }
                        else
                        {
					        objCondition.NewCondition().LessThan(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
					        Condition objSameItem = objCondition.NewCondition();
					        objSameItem.Equals(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
					        objSameItem.LessThan(AVLMTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                        }
                    }
                    else
                    {
                        // When P_DATA is set, only ITEM_NO is compared, against P_DATA, and
                        // VEN_CODE is not used in the condition.
                        if (lOrderByAsc)
                        { 
					        objCondition.GreaterThan(AVLMTBMEntity.Field.ITEM_NO, _Entity.P_DATA);
                        }
                        else
                        {
					        objCondition.LessThan(AVLMTBMEntity.Field.ITEM_NO, _Entity.P_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.ITEM_NO, lOrderByAsc); 
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.VEN_CODE, lOrderByAsc);
                    break;
				// PREV mirrors NEXT's two sub-conditions but ignores P_DATA.
				case "PREV":
                    if (lOrderByAsc)
                    { 
					    objCondition.NewCondition().LessThan(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
					    Condition objSameItem = objCondition.NewCondition();
					    objSameItem.Equals(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
					    objSameItem.LessThan(AVLMTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                    }
                    else
                    {
					    objCondition.NewCondition().GreaterThan(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
					    Condition objSameItem = objCondition.NewCondition();
					    objSameItem.Equals(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
					    objSameItem.GreaterThan(AVLMTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                    }
                    // The sort is reversed so that the row nearest the current key comes first,
                    // not the very first row of the table.
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.ITEM_NO, !lOrderByAsc); 
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.VEN_CODE, !lOrderByAsc);
                    break;
				// CANCEL applies no filter and sorts by ITEM_NO only.
				case "CANCEL":
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.ITEM_NO, lOrderByAsc); 
                    break;
				case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
                    string lookupColumns = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string lookupData = objEventArgs.Data["LOOKUP_DATA"];
                    // A trailing ";" is appended before splitting. For example, "ITEM_NO;VEN_CODE"
                    // becomes three elements, the last one empty, and every element receives an
                    // Expression with the same lookupData.
                    lookupColumns = lookupColumns + ";";
                    string[] progs = lookupColumns.Split(new Char[] { ';' });
                    for (int i = 0; i < progs.Length; i++) 
                    {
                        string ssColumnName = progs[i];
                       // With more than one entry in the event data, each column's expression gets
                       // its own sub-condition. Otherwise the expressions go directly on the root
                       // condition.
                       if (objEventArgs.Data.Count > 1)
                        {
                            Condition objTempCondition = objCondition.NewCondition(); 
                            objTempCondition.Expression(ssColumnName, lookupData);
                        }
                        else
                        {
                            objCondition.Expression(ssColumnName, lookupData);
                        }
                    }
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.ITEM_NO, lOrderByAsc); 
                    break;
				// ACTIVETAB and the default branch filter on whichever of ITEM_NO and VEN_CODE is
				// non-empty. With both empty there is no key filter, and the first row by ITEM_NO
				// is returned.
				case "ACTIVETAB":
                    if (_Entity.ITEM_NO != "")
                    {
                        objCondition.Equals(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
                    }
                    if (_Entity.VEN_CODE != "")
                    {
                        objCondition.Equals(AVLMTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                    }
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.ITEM_NO, lOrderByAsc); 
                    break;
				default:
                    if (_Entity.ITEM_NO != "")
                    {
                        objCondition.Equals(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
                    }
                    if (_Entity.VEN_CODE != "")
                    {
                        objCondition.Equals(AVLMTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                    }
                    objRetrieveEntity.OrderBy(AVLMTBMEntity.Field.ITEM_NO, lOrderByAsc); 
                    break;
			}
            // Whatever branch ran, the permission condition is attached to the same root condition
            // just before the query runs.
            _DataPermission.AccessCondition(objCondition);
			
			List<AVLMTBMEntity> objAVLMTBMEntitys = Trans.RetrieveEntitys<AVLMTBMEntity>(objRetrieveEntity);
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objAVLMTBMEntitys.Count);
            // An empty result maps to a navigation code: NEXT gives DataEOF, PREV gives DataBOF,
            // and FIRST or LAST give DataBlank. In each case the entity is returned with its
            // previous values.
            if (objAVLMTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException(AVLMTBMEntity.Field.ITEM_NO, "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (objAVLMTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException(AVLMTBMEntity.Field.ITEM_NO, "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (objAVLMTBMEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException(AVLMTBMEntity.Field.ITEM_NO, "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if (objAVLMTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
            }
            else if (objAVLMTBMEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
            }
            else if (objAVLMTBMEntitys.Count == 0)
            {
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
				    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                // Only the first row is used. Given the ordering above, it is the first, last,
                // next or previous record.
                AVLMTBMEntity objAVLMTBMEntity = objAVLMTBMEntitys[0];
                ZZTrace.IXLELIN_DEBUG_LOG = true;
				_Entity.ITEM_NO = objAVLMTBMEntity.ITEM_NO;
				_Entity.VEN_CODE = objAVLMTBMEntity.VEN_CODE;
				_Entity.CERT_DATE = objAVLMTBMEntity.CERT_DATE;
				_Entity.CERT_NO = objAVLMTBMEntity.CERT_NO;
				_Entity.STATUS_CODE = objAVLMTBMEntity.STATUS_CODE;
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(objAVLMTBMEntity.ZADD_DATE);
                _Entity.UZADD_USER = objAVLMTBMEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objAVLMTBMEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = objAVLMTBMEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objAVLMTBMEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objAVLMTBMEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objAVLMTBMEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objAVLMTBMEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objAVLMTBMEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objAVLMTBMEntity.ZSECURITY_CODE6;
                ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
                // Names are filled in only when a Verified match exists. Unlike Verify, a miss
                // here adds no exception and leaves the name fields as they were.
                if (Util.IsNullOrEmpty(_Entity.ITEM_NO) == false)
                {
				    objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals(PARTBLMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
                    _DataPermission.TABLE_NAME = "PARTBLM";
                    _DataPermission.AccessCondition(objCondition);
    			    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
    			    if (objEntityContainer.Count > 0)
    			    {
                        PARTBLMEntity oSelEntity = (PARTBLMEntity)objEntityContainer[0];
		                if(oSelEntity.Verified)
		                {
				            _Entity.ITEM_NO = oSelEntity.ITEM_NO;
				            _Entity.ITEM_NAME01 = oSelEntity.ITEM_NAME01;
				            _Entity.ITEM_NAME02 = oSelEntity.ITEM_NAME02;
		                }
		            }
                }
                ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
                if (Util.IsNullOrEmpty(_Entity.VEN_CODE) == false)
                {
				    objRetrieveEntity = new CriteriaRetrieve(typeof(VENRTBMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals(VENRTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                    _DataPermission.TABLE_NAME = "VENRTBM";
                    _DataPermission.AccessCondition(objCondition);
    			    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
    			    if (objEntityContainer.Count > 0)
    			    {
                        VENRTBMEntity oSelEntity = (VENRTBMEntity)objEntityContainer[0];
		                if(oSelEntity.Verified)
		                {
				            _Entity.VEN_CODE = oSelEntity.VEN_CODE;
				            _Entity.VEN_NAME01 = oSelEntity.VEN_NAME01;
		                }
		            }
                }
				// Reached only when a row was found. A record shown after a failed lookup is still
				// marked Verified.
				_Entity.DATA_STATUS_CODE = "Verified";
            }
            return _Entity;
        }

        /// <summary>
        /// Inserts a new AVLMTBM row after the ADDNEW right check, Verify, and a duplicate-key
        /// check. It stamps creation audit and security codes, saves, and then fills the entity's
        /// display names.
        /// </summary>
        public UID02132AE AddNew(UID02132AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02132A", ZZLOGON_ID, "ADDNEW")) 
			{
                _Entity.Exceptions.Add(new LogisticException("UID02132A", "NotAddnewRight", ""));
                return _Entity;
            }
			
			// ATVT_CODE is set before Verify, so the entity records the action even when
			// validation fails.
			_Entity.ATVT_CODE = "ADDNEW";
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }
			
			 // The key pair is loaded into a fresh entity. If RetrieveEntity leaves it Verified, a
			 // row with that ITEM_NO and VEN_CODE already exists and the insert stops with
			 // DataExist.
			 AVLMTBMEntity objAVLMTBM = new AVLMTBMEntity();
            ZZHDKeyLib oZZHDKeyLib = new ZZHDKeyLib();
            oZZHDKeyLib.Trans = Trans;
			objAVLMTBM.ITEM_NO = _Entity.ITEM_NO;
			objAVLMTBM.VEN_CODE = _Entity.VEN_CODE;
			Trans.RetrieveEntity(objAVLMTBM);
			if (objAVLMTBM.Verified)
			{
				_Entity.Exceptions.Add(new LogisticException(AVLMTBMEntity.Field.ITEM_NO, "DataExist", _Entity.ITEM_NO));
				return _Entity;
			}
            // Creation is stamped with the local clock and the logged-on user. ZCHG_DATE and
            // ZCHG_USER are not set here.
            objAVLMTBM.ZADD_DATE = DateTime.Now;
            objAVLMTBM.ZADD_USER = ZZLOGON_ID;
			// TABLE_NAME is set back to AVLMTBM because Verify leaves it at PARTBLM or VENRTBM.
			// DataAccessRight then recomputes the rights whose security codes are copied onto the
			// new row.
			_DataPermission.TABLE_NAME = "AVLMTBM";
			_DataPermission.DataAccessRight();
			objAVLMTBM.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objAVLMTBM.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objAVLMTBM.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objAVLMTBM.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objAVLMTBM.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objAVLMTBM.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			objAVLMTBM.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            // The audit and security values are echoed to the entity before the save, straight
            // from the row object.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objAVLMTBM.ZADD_DATE);
            _Entity.UZADD_USER = objAVLMTBM.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objAVLMTBM.ZCHG_DATE);
            _Entity.UZCHG_USER = objAVLMTBM.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objAVLMTBM.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objAVLMTBM.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objAVLMTBM.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objAVLMTBM.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objAVLMTBM.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objAVLMTBM.ZSECURITY_CODE6;

			// Key and data fields are copied after the existence check. The keys are the trimmed,
			// lookup-confirmed values that Verify left on the entity.
			objAVLMTBM.ITEM_NO = _Entity.ITEM_NO;
			objAVLMTBM.VEN_CODE = _Entity.VEN_CODE;
			objAVLMTBM.CERT_DATE = _Entity.CERT_DATE;
			objAVLMTBM.CERT_NO = _Entity.CERT_NO;
			objAVLMTBM.STATUS_CODE = _Entity.STATUS_CODE;

			// The name lookups after SaveChanges change only the returned entity, not the saved
			// row.
			Trans.SaveChanges(objAVLMTBM);
			ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            if (Util.IsNullOrEmpty(_Entity.ITEM_NO) == false)
            {
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals(PARTBLMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
    			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
			    if (objEntityContainer.Count > 0)
			    {
                    PARTBLMEntity oSelEntity = (PARTBLMEntity)objEntityContainer[0];
		            if(oSelEntity.Verified)
		            {
				        _Entity.ITEM_NO = oSelEntity.ITEM_NO;
				        _Entity.ITEM_NAME01 = oSelEntity.ITEM_NAME01;
				        _Entity.ITEM_NAME02 = oSelEntity.ITEM_NAME02;
		            }
		        }
            }
            ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
            if (Util.IsNullOrEmpty(_Entity.VEN_CODE) == false)
            {
				objRetrieveEntity = new CriteriaRetrieve(typeof(VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals(VENRTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
    			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
			    if (objEntityContainer.Count > 0)
			    {
                    VENRTBMEntity oSelEntity = (VENRTBMEntity)objEntityContainer[0];
		            if(oSelEntity.Verified)
		            {
				        _Entity.VEN_CODE = oSelEntity.VEN_CODE;
				        _Entity.VEN_NAME01 = oSelEntity.VEN_NAME01;
		            }
		        }
            }
			// Reached only after a save, so Verified here means the row was written.
			_Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }
		
        /// <summary>
        /// Overwrites the data fields of an existing AVLMTBM row, found by ITEM_NO and VEN_CODE
        /// under the UPDATE right. It stamps the change audit, saves, and returns the row's audit
        /// and security values together with display names.
        /// </summary>
        public UID02132AE Update(UID02132AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02132A", ZZLOGON_ID, "UPDATE")) 
			{
                _Entity.Exceptions.Add(new LogisticException("UID02132A", "NotUpdateRight", ""));
                return _Entity;
            }
			
			_Entity.ATVT_CODE = "UPDATE";
            // These checks compare against the empty string only. Verify then repeats the
            // required-field checks after trimming, and any exception from either one stops the
            // update before the row is read.
            if(_Entity.ITEM_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));
            }
            if(_Entity.VEN_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataMiss", ""));
            }
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }
			
			objRetrieveEntity = new CriteriaRetrieve(typeof(AVLMTBMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
			objCondition.Equals(AVLMTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
			_DataPermission.TABLE_NAME = "AVLMTBM";
			// UpdateCondition rather than AccessCondition restricts which row may be found.
			// TABLE_NAME is reset first because Verify left it at another table.
			_DataPermission.UpdateCondition(objCondition);
			EntityObject objRetrieve = Trans.RetrieveEntity(objRetrieveEntity);
			// A null result and an unverified result both give DataNotFd, so a row the user may
			// not update looks the same as a missing one.
			if (objRetrieve != null)
			{
				AVLMTBMEntity objAVLMTBMEntity = (AVLMTBMEntity)objRetrieve;
				if (objAVLMTBMEntity.Verified)
				{
                    // Only the change fields are stamped. ZADD_DATE, ZADD_USER and the security
                    // codes keep their stored values.
                    objAVLMTBMEntity.ZCHG_DATE = DateTime.Now;
                    objAVLMTBMEntity.ZCHG_USER = ZZLOGON_ID;
				//------------------VALUE_MAPPING_START
			objAVLMTBMEntity.ITEM_NO = _Entity.ITEM_NO;
			objAVLMTBMEntity.VEN_CODE = _Entity.VEN_CODE;
			objAVLMTBMEntity.CERT_DATE = _Entity.CERT_DATE;
			objAVLMTBMEntity.CERT_NO = _Entity.CERT_NO;
			objAVLMTBMEntity.STATUS_CODE = _Entity.STATUS_CODE;
				//------------------VALUE_MAPPING_END
					Trans.SaveChanges(objAVLMTBMEntity);
			// Display names are looked up after the save and affect only the returned entity.
			ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
            if (Util.IsNullOrEmpty(_Entity.ITEM_NO) == false)
            {
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals(PARTBLMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
                _DataPermission.TABLE_NAME = "PARTBLM";
                _DataPermission.AccessCondition(objCondition);
    			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
			    if (objEntityContainer.Count > 0)
			    {
                    PARTBLMEntity oSelEntity = (PARTBLMEntity)objEntityContainer[0];
		            if(oSelEntity.Verified)
		            {
				        _Entity.ITEM_NO = oSelEntity.ITEM_NO;
				        _Entity.ITEM_NAME01 = oSelEntity.ITEM_NAME01;
				        _Entity.ITEM_NAME02 = oSelEntity.ITEM_NAME02;
		            }
		        }
            }
            ZZTrace.Debug(ZFILE_NAME, "_Entity.VEN_CODE=" + _Entity.VEN_CODE);
            if (Util.IsNullOrEmpty(_Entity.VEN_CODE) == false)
            {
				objRetrieveEntity = new CriteriaRetrieve(typeof(VENRTBMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals(VENRTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
                _DataPermission.TABLE_NAME = "VENRTBM";
                _DataPermission.AccessCondition(objCondition);
    			objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "VENRTBM" + objEntityContainer.Count);
			    if (objEntityContainer.Count > 0)
			    {
                    VENRTBMEntity oSelEntity = (VENRTBMEntity)objEntityContainer[0];
		            if(oSelEntity.Verified)

		            {
				        _Entity.VEN_CODE = oSelEntity.VEN_CODE;
				        _Entity.VEN_NAME01 = oSelEntity.VEN_NAME01;
		            }
		        }
            }
                    // Audit fields are echoed after SaveChanges, so UZCHG_DATE and UZCHG_USER show
                    // the values just stamped.
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(objAVLMTBMEntity.ZADD_DATE);
                    _Entity.UZADD_USER = objAVLMTBMEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objAVLMTBMEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = objAVLMTBMEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = objAVLMTBMEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objAVLMTBMEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objAVLMTBMEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objAVLMTBMEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objAVLMTBMEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objAVLMTBMEntity.ZSECURITY_CODE6;
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
				else
				{
				        _Entity.Exceptions.Add(new LogisticException(AVLMTBMEntity.Field.ITEM_NO, "DataNotFd", ""));
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException(AVLMTBMEntity.Field.ITEM_NO, "DataNotFd", ""));
			}
            return _Entity;
        }

        /// <summary>
        /// Deletes one AVLMTBM row, found by ITEM_NO and VEN_CODE under the DELETE right.
        /// </summary>
        public UID02132AE Delete(UID02132AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02132A", ZZLOGON_ID, "DELETE")) 
			{
                _Entity.Exceptions.Add(new LogisticException("UID02132A", "NotDeleteRight", ""));
                return _Entity;
            }
			
			_Entity.ATVT_CODE = "DELETE";
            // Unlike Update, the key checks stop at the first missing value, so at most one
            // DataMiss is reported. No Verify runs, so a row can be deleted even if its item or
            // vendor no longer passes the PARTBLM or VENRTBM lookups.
            if(_Entity.ITEM_NO == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));
				return _Entity;
            }
            else if(_Entity.VEN_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("VEN_CODE", "DataMiss", ""));
				return _Entity;
            }
			
			objRetrieveEntity = new CriteriaRetrieve(typeof(AVLMTBMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals(AVLMTBMEntity.Field.ITEM_NO, _Entity.ITEM_NO);
			objCondition.Equals(AVLMTBMEntity.Field.VEN_CODE, _Entity.VEN_CODE);
			// DeleteCondition restricts which row may be found, in the same way UpdateCondition
			// does in Update.
			_DataPermission.DeleteCondition(objCondition);
			EntityObject objRetrieve = Trans.RetrieveEntity(objRetrieveEntity);
			if (objRetrieve != null)
			{
				if (objRetrieve.Verified)
				{
				    // A successful delete adds nothing to the entity: no exception is recorded and
				    // DATA_STATUS_CODE stays as it was.
				    Trans.DeleteEntity(objRetrieve);
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException(AVLMTBMEntity.Field.ITEM_NO, "DataNotFd", ""));
					return _Entity;
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException(AVLMTBMEntity.Field.ITEM_NO, "DataNotFd", ""));
			}
            return _Entity;
        }

        //-------------------------------USER_EVENT_START
        public UID02132AE UserDefine(XEventArgs cMethod, UID02132AE _Entity)
        {
            // Hook for panel-specific events. It ignores cMethod and returns the entity unchanged.
            return _Entity;
        }
        //-------------------------------USER_EVENT_END
    }
}
