/*
 * Drives UID02132A.aspx the way the host does: Request and Post run it inside an ASP.NET
 * application, and Field, Tag, Errors and ListItems read the HTML back. Scalar and Execute reach
 * the SQLite file directly, to seed extra rows or check what was written. The Page constructor
 * deletes and rebuilds the database before every test, so each one sees the same four seeded rows.
 * The live block value in each request picks the logon, and with it the rights the page applies.
 */
using System.Collections.Generic;
using Xunit;

namespace UID02132A.Tests
{
	/// <summary>
	/// The page's jobs, each driven through UID02132AUI as the host drives it.
	/// </summary>
	public class PageTests : Page
	{
		/// <summary>
		/// The stamps asserted below show LB-ADMIN acting as ADMIN and LB-CLERK as CLERK. LB-VIEWER
		/// lacks the add, update and delete rights.
		/// </summary>
		private const string ADMIN = "LB-ADMIN";
		private const string CLERK = "LB-CLERK";
		private const string VIEWER = "LB-VIEWER";

		/// <summary>
		/// Posts an event together with the two key inputs, item then vendor, which the page treats
		/// as the current record. Extra pairs are appended after them.
		/// </summary>
		private static string Keys(string cLiveBlock, string cEvent, string cItem, string cVendor, params string[] cPairs)
		{
			List<string> objPairs = new List<string> { "ZZEventArgs", cEvent, "Txt_AVLMTBM_ITEM_NO", cItem, "Txt_AVLMTBM_VEN_CODE", cVendor };
			objPairs.AddRange(cPairs);
			return Post(cLiveBlock, objPairs.ToArray());
		}

		[Fact]
		public void OpenPage_ShowsFirstRecordWithFormLookupToolbarListAndSecurityBlockByRight()
		{
			// Adds a user-defined field row. The page must render it as the checkbox input
			// Txt_CDF_FLAG.
			Execute("INSERT INTO ZZCDF VALUES ('UID02132A', 'FLAG', 'L', 'Flag', '', 1, 0, 'ADDNEW,UPDATE', 'YES', 108600)");
			// No IsPostBack, so this is a first open. It shows the first record in item, then
			// vendor order.
			string cHtml = Request("ZZLiveBlock", ADMIN);
			Assert.Equal("", Errors(cHtml));
			Assert.Contains("type=\"checkbox\"", Tag(cHtml, "Txt_CDF_FLAG"));
			Assert.Equal("P-1001", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal("Hex bolt M8", Field(cHtml, "Txt_VARIABLE_ITEM_NAME01"));
			Assert.Equal("Acme Supply", Field(cHtml, "Txt_VARIABLE_VEN_NAME01"));
			Assert.Equal("2026-01-15", Field(cHtml, "Txt_AVLMTBM_CERT_DATE"));
			// The asterisk marks a required field's label.
			Assert.Contains(">Item No.*</label>", cHtml);
			// In VIEW state data fields are readonly and Save is hidden. Compare the UPDATE case
			// further down.
			Assert.Contains("readonly", Tag(cHtml, "Txt_AVLMTBM_CERT_NO"));
			Assert.Equal("ZZLOOKUP_ANY_COLUMN", Field(cHtml, "Txt_Quick_Field"));
			Assert.NotNull(Field(cHtml, "Txt_Quick_Lookup"));
			Assert.Contains("value=\"New\"", cHtml);
			Assert.DoesNotContain("value=\"Save\"", cHtml);
			Assert.Contains(">Remark</label>", cHtml);
			// ADMIN sees the security block. For CLERK the input is absent, so Field returns null.
			Assert.Equal("HQ", Field(cHtml, "Txt_AVLMTBM_USECURITY_CODE1"));
			// The list holds every seeded row, ordered by item then vendor. The shown record's row
			// carries class current.
			Assert.Equal(new List<string> { "P-1001/V-01", "P-1001/V-02", "P-1002/V-02", "P-1003/V-03" }, ListItems(cHtml));
			Assert.Contains("<tr class=\"current\"><td><input type=\"submit\" name=\"\" value=\"Pick\"", cHtml);
			// The page writes IsPostBack YES, so the next submit counts as a postback.
			Assert.Equal("YES", Field(cHtml, "IsPostBack"));
			Assert.Null(Field(Request("ZZLiveBlock", CLERK), "Txt_AVLMTBM_USECURITY_CODE1"));
		}

		[Fact]
		public void OpenPage_UnknownLiveBlock_ShowsNotAccessRight()
		{
			// An unknown live block gets NotAccessRight and an empty form.
			string cHtml = Request("ZZLiveBlock", "LB-NOBODY");
			Assert.Contains("NotAccessRight", Errors(cHtml));
			Assert.Equal("", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
		}

		[Fact]
		public void Navigate_MovesByItemAndVendorAndStopsAtBothEnds()
		{
			Assert.Equal("P-1003", Field(Post(ADMIN, "ZZEventArgs", "LAST"), "Txt_AVLMTBM_ITEM_NO"));
			// NEXT from the last record reports DataEOF and keeps that record on screen.
			string cHtml = Keys(ADMIN, "NEXT", "P-1003", "V-03");
			Assert.Contains("DataEOF", Errors(cHtml));
			Assert.Equal("P-1003", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			cHtml = Keys(ADMIN, "PREV", "P-1003", "V-03");
			Assert.Equal("P-1002", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal("Northern Fasteners", Field(cHtml, "Txt_VARIABLE_VEN_NAME01"));
			// Navigation compares both key columns. NEXT from P-1001/V-01 moves to the same item's
			// next vendor, not to the next item.
			cHtml = Keys(ADMIN, "NEXT", "P-1001", "V-01");
			Assert.Equal("P-1001/V-02", Field(cHtml, "Txt_AVLMTBM_ITEM_NO") + "/" + Field(cHtml, "Txt_AVLMTBM_VEN_CODE"));
			Assert.Equal("V-01", Field(Keys(ADMIN, "PREV", "P-1001", "V-02"), "Txt_AVLMTBM_VEN_CODE"));
			Assert.Contains("DataBOF", Errors(Keys(ADMIN, "PREV", "P-1001", "V-01")));
			Assert.Equal("V-01", Field(Keys(ADMIN, "FIRST", "P-1003", "V-03"), "Txt_AVLMTBM_VEN_CODE"));
			// CANCEL during ADDNEW with a half-typed key returns to the first record in VIEW
			// state.
			cHtml = Keys(ADMIN, "CANCEL", "P-1003", "", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "ADDNEW");
			Assert.Equal("P-1001", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal("VIEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
		}

		[Fact]
		public void Navigate_DescendingOrderSetting_TurnsTheOrderAround()
		{
			// With ZZOrderByAsc NO the order runs P-1003/V-03, P-1002/V-02, P-1001/V-02,
			// P-1001/V-01. So PREV from P-1001/V-01 lands on P-1001/V-02, and only the item is
			// checked.
			Execute("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
			Assert.Equal("P-1003", Field(Post(ADMIN, "ZZEventArgs", "FIRST"), "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal("P-1002", Field(Keys(ADMIN, "NEXT", "P-1003", "V-03"), "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal("P-1001", Field(Post(ADMIN, "ZZEventArgs", "LAST"), "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal("P-1001", Field(Keys(ADMIN, "PREV", "P-1001", "V-01"), "Txt_AVLMTBM_ITEM_NO"));
		}

		[Fact]
		public void Navigate_EmptyTable_ShowsDataBlank()
		{
			// An empty table reports DataBlank rather than EOF or BOF.
			Execute("DELETE FROM AVLMTBM");
			Assert.Contains("DataBlank", Errors(Post(ADMIN, "ZZEventArgs", "FIRST")));
		}

		[Fact]
		public void Retrieve_ByKeyOnPostAndEdit()
		{
			// A postback with a blank event loads the row whose keys were typed.
			string cHtml = Keys(ADMIN, "", "P-1002", "V-02");
			Assert.Equal("C-0003", Field(cHtml, "Txt_AVLMTBM_CERT_NO"));
			Assert.Equal("Ball bearing 6204", Field(cHtml, "Txt_VARIABLE_ITEM_NAME01"));
			// Status UPDATE opens the row for edit. The keys stay locked, the other fields become
			// editable, and Save appears.
			cHtml = Keys(ADMIN, "", "P-1001", "V-02", "ZZEventStatus", "UPDATE");
			Assert.Equal("C-0002", Field(cHtml, "Txt_AVLMTBM_CERT_NO"));
			Assert.Equal("UPDATE", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.DoesNotContain("readonly", Tag(cHtml, "Txt_AVLMTBM_CERT_NO"));
			Assert.Contains("readonly", Tag(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			Assert.Contains("value=\"Save\"", cHtml);
		}

		[Fact]
		public void Retrieve_LinkOnFirstOpenOnly()
		{
			// The lnk_ key pairs pick the record only on a first open. On a postback the typed
			// keys win.
			string[] cLink = { "lnk_AVLMTBM_ITEM_NO", "P-1003", "lnk_AVLMTBM_VEN_CODE", "V-03" };
			Assert.Equal("C-0004", Field(Request("ZZLiveBlock", ADMIN, cLink[0], cLink[1], cLink[2], cLink[3]), "Txt_AVLMTBM_CERT_NO"));
			Assert.Equal("C-0003", Field(Keys(ADMIN, "", "P-1002", "V-02", cLink), "Txt_AVLMTBM_CERT_NO"));
		}

		[Fact]
		public void Lookup_OneColumn_FindsFirstMatchAndFiltersList()
		{
			// LOOKUP on one column shows the first match and limits the list to all matches.
			string cHtml = Post(ADMIN, "ZZEventArgs", "LOOKUP", "Txt_Quick_Field", "AVLMTBM.VEN_CODE", "Txt_Quick_Lookup", "V-02");
			Assert.Equal("P-1001", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal("V-02", Field(cHtml, "Txt_AVLMTBM_VEN_CODE"));
			Assert.Equal(new List<string> { "P-1001/V-02", "P-1002/V-02" }, ListItems(cHtml));
		}

		[Fact]
		public void Lookup_AnyColumn_MatchesEachColumn()
		{
			// The lowercase text still finds the row with cert C-0004, so any-column matching
			// ignores case.
			string cHtml = Post(ADMIN, "ZZEventArgs", "LOOKUP", "Txt_Quick_Field", "ZZLOOKUP_ANY_COLUMN", "Txt_Quick_Lookup", "c-0004");
			Assert.Equal("P-1003", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal(new List<string> { "P-1003/V-03" }, ListItems(cHtml));
		}

		[Fact]
		public void Pickup_ShowsThePickedRowAsCurrent()
		{
			string cHtml = Request("ZZLiveBlock", ADMIN);
			// Each Pick button's onclick puts its row key into ZZEventOpts. The regex takes the
			// key of the P-1002 row, and posting PICKUP with that key shows the row and marks it
			// current.
			string cKey = System.Text.RegularExpressions.Regex.Match(cHtml, "ZZEventOpts.value=&#39;([^&]*)&#39;;\"></td><td>P-1002</td>").Groups[1].Value;
			cHtml = Post(ADMIN, "ZZEventArgs", "PICKUP", "ZZEventOpts", cKey);
			Assert.Equal("P-1002", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal("V-02", Field(cHtml, "Txt_AVLMTBM_VEN_CODE"));
			Assert.Contains("<tr class=\"current\"><td><input type=\"submit\" name=\"\" value=\"Pick\" onclick=\"this.form.ZZEventArgs.value=&#39;PICKUP&#39;;this.form.ZZEventStatus.value=&#39;&#39;;this.form.ZZEventOpts.value=&#39;" + cKey, cHtml);
		}

		[Fact]
		public void List_ShowsFifteenRowsAPage()
		{
			// This adds P-2010 to P-2029, giving 24 rows. Page one shows 15, and page two shows
			// the remaining 9, the last being P-2029 in item order.
			for (int iIndex = 10; iIndex < 30; iIndex++)
			{
				Execute("INSERT INTO AVLMTBM (ITEM_NO, VEN_CODE, STATUS_CODE) VALUES ('P-20" + iIndex + "', 'V-01', 'ACTIVE')");
			}
			string cHtml = Request("ZZLiveBlock", ADMIN);
			Assert.Equal(15, ListItems(cHtml).Count);
			Assert.Contains("Next page", cHtml);
			Assert.DoesNotContain("Previous page", cHtml);
			cHtml = Keys(ADMIN, "ACTIVETAB", "P-1001", "V-01", "Wxf_PAGE", "2");
			Assert.Equal(9, ListItems(cHtml).Count);
			Assert.Equal("P-2029/V-01", ListItems(cHtml)[8]);
			Assert.Contains("Previous page", cHtml);
			Assert.DoesNotContain("Next page", cHtml);
		}

		[Fact]
		public void ActiveTab_RestoresLookupOptionStageAndKeyFromPanels()
		{
			// ACTIVETAB rebuilds its state from the ZZPanels$UID02132A$ hidden values: lookup
			// text, column, stage and the X-prefixed key fields.
			string cHtml = Post(ADMIN, "ZZEventArgs", "ACTIVETAB", "ZZPanels$UID02132A$lookup", "V-02", "ZZPanels$UID02132A$column", "AVLMTBM.VEN_CODE",
				"ZZPanels$UID02132A$stage", "S2", "ZZPanels$UID02132A$XITEM_NO", "P-1002", "ZZPanels$UID02132A$XVEN_CODE", "V-02");
			Assert.Equal("C-0003", Field(cHtml, "Txt_AVLMTBM_CERT_NO"));
			Assert.Equal("V-02", Field(cHtml, "Txt_Quick_Lookup"));
			Assert.Equal("AVLMTBM.VEN_CODE", Field(cHtml, "Txt_Quick_Field"));
			Assert.Equal("S2", Field(cHtml, "ZZVIEW_STAGEU_CODE"));
			Assert.Equal(new List<string> { "P-1001/V-02", "P-1002/V-02" }, ListItems(cHtml));
		}

		[Fact]
		public void Lookup_BlankOption_SearchesItemNoAndActiveTabKeepsThatFilter()
		{
			// With no column chosen, the lookup searches ITEM_NO, and the partial text 1002 finds
			// P-1002. Posting the rendered panel values back with ACTIVETAB keeps both the filter
			// and the ITEM_NO column.
			string cHtml = Post(ADMIN, "ZZEventArgs", "LOOKUP", "Txt_Quick_Lookup", "1002");
			Assert.Equal("P-1002", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			List<string> cPairs = Panels(cHtml);
			cPairs.AddRange(new string[] { "ZZEventArgs", "ACTIVETAB" });
			cHtml = Post(ADMIN, cPairs.ToArray());
			Assert.Equal("ITEM_NO", Field(cHtml, "Txt_Quick_Field"));
			Assert.Equal(new List<string> { "P-1002/V-02" }, ListItems(cHtml));
		}

		[Fact]
		public void AddNew_NewFillsDefaultsThenSaveAddsStampedRow()
		{
			// DEFAULT in ADDNEW state gives a blank form with STATUS_CODE ACTIVE and editable
			// keys.
			string cHtml = Post(CLERK, "ZZEventArgs", "DEFAULT", "ZZEventStatus", "ADDNEW");
			Assert.Equal("ACTIVE", Field(cHtml, "Txt_AVLMTBM_STATUS_CODE"));
			Assert.Equal("ADDNEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.DoesNotContain("readonly", Tag(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			// Saving returns to VIEW. The stored row carries CLERK's stamps, and a blank cert date
			// is stored as NULL, which IFNULL turns into ''.
			cHtml = Keys(CLERK, "ADDNEW", "P-1002", "V-01", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "ADDNEW", "Txt_AVLMTBM_CERT_NO", "C-9", "Txt_AVLMTBM_STATUS_CODE", "ACTIVE");
			Assert.Equal("", Errors(cHtml));
			Assert.Equal("VIEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("Acme Supply", Field(cHtml, "Txt_VARIABLE_VEN_NAME01"));
			Assert.Equal("", Field(cHtml, "Txt_AVLMTBM_CERT_DATE"));
			Assert.Equal("CLERK|HQ|50|C-9|", Scalar("SELECT ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT || '|' || CERT_NO || '|' || IFNULL(CERT_DATE, '') FROM AVLMTBM WHERE ITEM_NO = 'P-1002' AND VEN_CODE = 'V-01'"));
		}

		[Fact]
		public void AddNew_RejectsMissingUnknownOrExistingKeysAndUsersWithoutTheRight()
		{
			// Blank keys give one DataMiss per required field, and the page stays in ADDNEW.
			string cHtml = Keys(ADMIN, "ADDNEW", "", "", "ZZVIEW_STATUS_CODE", "ADDNEW");
			Assert.Contains("ITEM_NO DataMiss", Errors(cHtml));
			Assert.Contains("VEN_CODE DataMiss", Errors(cHtml));
			Assert.Contains("STATUS_CODE DataMiss", Errors(cHtml));
			Assert.Equal("ADDNEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			// Keys that match no item or vendor are reported with the value typed.
			cHtml = Keys(ADMIN, "ADDNEW", "P-9999", "V-09", "Txt_AVLMTBM_STATUS_CODE", "ACTIVE");
			Assert.Contains("ITEM_NO DataNotFd P-9999", Errors(cHtml));
			Assert.Contains("VEN_CODE DataNotFd V-09", Errors(cHtml));
			Assert.Contains("DataExist", Errors(Keys(ADMIN, "ADDNEW", "P-1001", "V-01", "Txt_AVLMTBM_STATUS_CODE", "ACTIVE")));
			Assert.Contains("NotAddnewRight", Errors(Keys(VIEWER, "ADDNEW", "P-1002", "V-01", "Txt_AVLMTBM_STATUS_CODE", "ACTIVE")));
			// The trigger aborts every insert. The database error surfaces as SystemError, and the
			// row count stays at the seeded 4.
			Execute("CREATE TRIGGER FAIL_ADD BEFORE INSERT ON AVLMTBM BEGIN SELECT RAISE(ABORT, 'disk failure'); END");
			Assert.Contains("<li>UID02132A SystemError", Keys(ADMIN, "ADDNEW", "P-1002", "V-01", "Txt_AVLMTBM_STATUS_CODE", "ACTIVE"));
			Assert.Equal(4L, Scalar("SELECT COUNT(*) FROM AVLMTBM"));
		}

		[Fact]
		public void Update_ChangesTheCertificateAndStampsTheChange()
		{
			// The date is shown date-only but stored with a midnight time part.
			string cHtml = Keys(ADMIN, "UPDATE", "P-1001", "V-01", "ZZEventStatus", "VIEW", "ZZVIEW_STATUS_CODE", "UPDATE",
				"Txt_AVLMTBM_CERT_DATE", "2026-05-06", "Txt_AVLMTBM_CERT_NO", "C-0101", "Txt_AVLMTBM_STATUS_CODE", "HOLD");
			Assert.Equal("", Errors(cHtml));
			Assert.Equal("2026-05-06", Field(cHtml, "Txt_AVLMTBM_CERT_DATE"));
			Assert.Equal("ADMIN", Field(cHtml, "Txt_AVLMTBM_UZCHG_USER"));
			Assert.Equal("VIEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("2026-05-06 00:00:00|C-0101|HOLD|ADMIN", Scalar("SELECT CERT_DATE || '|' || CERT_NO || '|' || STATUS_CODE || '|' || ZCHG_USER FROM AVLMTBM WHERE ITEM_NO = 'P-1001' AND VEN_CODE = 'V-01'"));
			// Posting a blank date clears the column to NULL.
			Keys(ADMIN, "UPDATE", "P-1001", "V-01", "Txt_AVLMTBM_CERT_DATE", "", "Txt_AVLMTBM_STATUS_CODE", "HOLD");
			Assert.Null(Scalar("SELECT CERT_DATE FROM AVLMTBM WHERE ITEM_NO = 'P-1001' AND VEN_CODE = 'V-01'"));
		}

		[Fact]
		public void Update_RejectsMissingRowsUsersWithoutTheRightAndOtherUsersRows()
		{
			Assert.Contains("ITEM_NO DataNotFd", Errors(Keys(ADMIN, "UPDATE", "P-1002", "V-01", "Txt_AVLMTBM_STATUS_CODE", "HOLD")));
			Assert.Contains("NotUpdateRight", Errors(Keys(VIEWER, "UPDATE", "P-1001", "V-01", "Txt_AVLMTBM_STATUS_CODE", "HOLD")));
			// For CLERK, rows outside its security report DataNotFd rather than a rights error,
			// and nothing is written. The same change on P-1001/V-01 succeeds.
			string cHtml = Keys(CLERK, "UPDATE", "P-1002", "V-02", "ZZVIEW_STATUS_CODE", "UPDATE", "Txt_AVLMTBM_CERT_NO", "X", "Txt_AVLMTBM_STATUS_CODE", "HOLD");
			Assert.Contains("DataNotFd", Errors(cHtml));
			Assert.Equal("UPDATE", Field(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Contains("DataNotFd", Errors(Keys(CLERK, "UPDATE", "P-1003", "V-03", "Txt_AVLMTBM_CERT_NO", "X", "Txt_AVLMTBM_STATUS_CODE", "HOLD")));
			Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM AVLMTBM WHERE CERT_NO = 'X'"));
			Assert.Equal("", Errors(Keys(CLERK, "UPDATE", "P-1001", "V-01", "Txt_AVLMTBM_CERT_NO", "X", "Txt_AVLMTBM_STATUS_CODE", "HOLD")));
			Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM AVLMTBM WHERE CERT_NO = 'X'"));
		}

		[Fact]
		public void Delete_RemovesTheRowAndShowsTheNext()
		{
			// After a delete the page shows the next row in key order.
			string cHtml = Keys(ADMIN, "DELETE", "P-1001", "V-01", "ZZEventStatus", "VIEW");
			Assert.Equal("", Errors(cHtml));
			Assert.Equal("P-1001/V-02", Field(cHtml, "Txt_AVLMTBM_ITEM_NO") + "/" + Field(cHtml, "Txt_AVLMTBM_VEN_CODE"));
			Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM AVLMTBM WHERE ITEM_NO = 'P-1001' AND VEN_CODE = 'V-01'"));
		}

		[Fact]
		public void Delete_NeedsTheRightAndTheRowsSecurity()
		{
			// Without the right CLERK is refused. Even after the ZZDOCSAUTH grant, rows outside
			// its security report DataNotFd and none is removed.
			Assert.Contains("NotDeleteRight", Errors(Keys(CLERK, "DELETE", "P-1001", "V-01")));
			Execute("INSERT INTO ZZDOCSAUTH VALUES ('UID02132A', 'CLERK', 'DELETE')");
			Assert.Contains("DataNotFd", Errors(Keys(CLERK, "DELETE", "P-1002", "V-02")));
			Assert.Contains("DataNotFd", Errors(Keys(CLERK, "DELETE", "P-1003", "V-03")));
			Assert.Equal(4L, Scalar("SELECT COUNT(*) FROM AVLMTBM"));
		}

		[Fact]
		public void Default_FillsBlankFieldsAndKeepsTypedOnes()
		{
			// DEFAULT fills only blank fields: the typed cert stays, and so does a typed status
			// even without ADDNEW state.
			string cHtml = Post(ADMIN, "ZZEventArgs", "DEFAULT", "ZZEventStatus", "ADDNEW", "Txt_AVLMTBM_CERT_NO", "C-1");
			Assert.Equal("ACTIVE", Field(cHtml, "Txt_AVLMTBM_STATUS_CODE"));
			Assert.Equal("C-1", Field(cHtml, "Txt_AVLMTBM_CERT_NO"));
			Assert.Equal("HOLD", Field(Post(ADMIN, "ZZEventArgs", "DEFAULT", "Txt_AVLMTBM_STATUS_CODE", "HOLD"), "Txt_AVLMTBM_STATUS_CODE"));
		}

		[Fact]
		public void UserDefinedEvent_ReachesUserDefineAndShowsItsRecord()
		{
			// An event the page does not handle itself is passed on as a user-defined event. The
			// typed cert value survives, so the form shows the posted fields rather than rereading
			// the row.
			string cHtml = Keys(ADMIN, "PRINT;LABEL", "P-1003", "V-03", "ZZEventStatus", "VIEW", "Txt_AVLMTBM_CERT_NO", "typed");
			Assert.Equal("", Errors(cHtml));
			Assert.Equal("typed", Field(cHtml, "Txt_AVLMTBM_CERT_NO"));
			Assert.Equal("VIEW", Field(cHtml, "ZZVIEW_STATUS_CODE"));
		}

		[Fact]
		public void DataPermission_LimitsRetrieveAndNavigationButNotTheList()
		{
			// CLERK cannot load P-1002/V-02, and navigation skips that row in both directions.
			Assert.Equal("", Field(Keys(CLERK, "", "P-1002", "V-02"), "Txt_AVLMTBM_CERT_NO"));
			Assert.Equal("C-0003", Field(Keys(ADMIN, "", "P-1002", "V-02"), "Txt_AVLMTBM_CERT_NO"));
			Assert.Equal("P-1003", Field(Keys(CLERK, "NEXT", "P-1001", "V-02"), "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal("P-1001", Field(Keys(CLERK, "PREV", "P-1003", "V-03"), "Txt_AVLMTBM_ITEM_NO"));
			// The lookup finds nothing CLERK may load, so the form stays blank, yet the list still
			// shows the row.
			string cHtml = Post(CLERK, "ZZEventArgs", "LOOKUP", "Txt_Quick_Field", "ZZLOOKUP_ANY_COLUMN", "Txt_Quick_Lookup", "P-1002");
			Assert.Equal("", Field(cHtml, "Txt_AVLMTBM_ITEM_NO"));
			Assert.Equal(new List<string> { "P-1002/V-02" }, ListItems(cHtml));
		}
	}
}
