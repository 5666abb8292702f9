/*
 * Runs UID02132AM directly through Page.Model, with no page in between, each call on a new
 * StreamContext for the logon given. Because the class derives from Page, every test starts on a
 * database freshly rebuilt from schema.sql, and the row counts below rest on that seed. The tests
 * cover Search filtering and rights, Default followed by Verify on a list, and AddNew stamping the
 * user's security codes.
 */
using System.Collections.Generic;
using Ixlelin.Framework;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02132A.Tests
{
	/// <summary>
	/// The model's public calls for other callers.
	/// </summary>
	public class ModelTests : Page
	{
		[Fact]
		public void Search_FiltersTheQueryAndGivesEachRowItsKeyText()
		{
			// Each Tn/Vn pair in Data names a column and the value to match. Adding T2/V2 narrows
			// the result further, from two rows to one. Top caps the rows: with no pairs and Top
			// 3, exactly 3 come back.
			XEventArgs objEventArgs = new XEventArgs();
			objEventArgs.Top = 5;
			objEventArgs.Data["T1"] = "VEN_CODE";
			objEventArgs.Data["V1"] = "V-02";
			Wxf objWxf = Model("ADMIN").Search(objEventArgs, new UID02132AE()).Wxf;
			Assert.Equal(2, objWxf.Rows.Count);
			Assert.Equal("P-1001", objWxf.Rows[0]["ITEM_NO"]);
			UID02132AE objKey = new UID02132AE();
			objKey.ITEM_NO = "P-1001";
			objKey.VEN_CODE = "V-02";
			// A row's PK_DATA must equal the key text of an entity built from the same item and
			// vendor, so a listed row can be turned back into a key.
			Assert.Equal(objKey.PK_DATA, objWxf.Rows[0]["PK_DATA"]);
			objEventArgs.Data["T2"] = "AVLMTBM.ITEM_NO";
			objEventArgs.Data["V2"] = "1002";
			Assert.Single(Model("ADMIN").Search(objEventArgs, new UID02132AE()).Wxf.Rows);
			XEventArgs objAll = new XEventArgs();
			objAll.Top = 3;
			Assert.Equal(3, Model("ADMIN").Search(objAll, new UID02132AE()).Wxf.Rows.Count);
			// A logon without rights gets no rows, only an exception whose Logistic is
			// NotAccessRight.
			Assert.Equal("NotAccessRight", Model("NOBODY").Search(objEventArgs, new UID02132AE()).Exceptions[0].Logistic);
		}

		[Fact]
		public void VerifyAndDefault_OfAList()
		{
			UID02132AE objGood = new UID02132AE();
			objGood.ITEM_NO = " P-1001 ";
			objGood.VEN_CODE = "V-01";
			// Default gives the blank entity STATUS_CODE ACTIVE. Clearing it again leaves that
			// entity missing three fields for Verify. Verify also trims the padded ITEM_NO of the
			// good entity.
			List<UID02132AE> objEntitys = Model("ADMIN").Default(new List<UID02132AE> { new UID02132AE(), objGood });
			Assert.Equal("ACTIVE", objEntitys[0].STATUS_CODE);
			objEntitys[0].STATUS_CODE = "";
			objEntitys = Model("ADMIN").Verify(objEntitys);
			Assert.Equal(3, objEntitys[0].Exceptions.Count);
			Assert.Empty(objEntitys[1].Exceptions);
			Assert.Equal("P-1001", objEntitys[1].ITEM_NO);
		}

		[Fact]
		public void AddNew_ReturnsTheUsersSecurityCodes()
		{
			UID02132AE objEntity = new UID02132AE();
			objEntity.ITEM_NO = "P-1003";
			objEntity.VEN_CODE = "V-01";
			objEntity.STATUS_CODE = "ACTIVE";
			// After AddNew, the entity carries the adding user and that user's security code and
			// right.
			objEntity = Model("CLERK").AddNew(objEntity);
			Assert.Empty(objEntity.Exceptions);
			Assert.Equal("HQ", objEntity.USECURITY_CODE1);
			Assert.Equal(50, objEntity.USECURITY_RIGHT);
			Assert.Equal("CLERK", objEntity.UZADD_USER);
		}
	}
}
