using System;
using UnityEngine;
using Xunit;

// The garage top's popups and its info corner (J09-J12): a player past the tutorial at the garage top (README step 5),
// his server file set first where the state is one he can't reach yet.
public class GarageTopTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public GarageTopTests(StartFixture fixture) { f = fixture; }

	static LitJson.JsonData Present(int id, int item, int num)
	{
		LitJson.JsonData pr = LitJson.JsonMapper.ToObject("{\"__class\":\"AGPresent\",\"title\":\"GIFT\",\"created_time\":\"2026-01-01 00:00:00\"}");
		pr["id"] = id;
		pr["item_id"] = item;
		pr["item_num"] = num;
		return pr;
	}

	[Fact]
	public void J11ThePresentBoxListsThePresentsAndReceivingAllAddsThem()
	{
		f.GarageTop(p => { p["present"].Clear(); p["present"].Add(Present(1, 1, 300)); p["present"].Add(Present(2, 1, 200)); });
		int gold = (int)f.State()["user_admin"]["gold"];
		// The list shows the server's presents, one page.
		Assert.True(f.TapUntil(() => f.TextOf("text_present_item") == DATA.GetItemText(1, 300), "T_btn_pre"));
		Assert.Contains("text_present_item (568, 382) \"" + DATA.GetItemText(1, 200) + "\"", f.Host.Show());
		Assert.Equal("1", f.TextOf("text_num_bunbo"));
		// Receive all: the server gives both, the box is empty.
		Assert.True(f.TapUntil(() => f.Shows("以下のプレゼントを受け取りました。"), "T_btn_present_ikatu"));
		LitJson.JsonData p = f.State();
		Assert.Equal(gold + 500, (int)p["user_admin"]["gold"]);
		Assert.Equal(0, p["present"].Count);
		// The list again, now empty: the screen's own message; closing it goes back to the garage top.
		Assert.True(f.TapUntil(() => f.Shows("現在、受け取れるプレゼントはありません。"), "T_btn_close"));
		Assert.True(f.TapUntil(() => f.TextOf("text_present_item") == null && !f.Shows("ありません"), "T_btn_close"));
		Assert.True(f.Until(() => f.Shows("T_btn_pre")), string.Join("\n", f.Host.Errors));
	}
}
