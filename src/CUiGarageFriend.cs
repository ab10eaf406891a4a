/*
 * Runs the friend section of the garage as a small state machine on the int mode, whose values
 * follow eMODE. initialize shows the friend menu and the ID view and starts a coroutine that
 * requests the friend list. Menu entries 0 to 3 each release the menu and ID view and open the
 * request, search, rental or check screen. When that screen ends, it is released and the menu and
 * ID view are rebuilt. Pressing return in the menu sets mode 6, which is_end reports, and release
 * frees whatever screens still exist.
 */
using static AGAPI;
using UnityEngine;

public class CUiGarageFriend
{
  /// <summary>
  /// The menu and idView exist together, while each sub-screen field is non-null only while its own
  /// mode is active.
  /// </summary>
  private CUiGarageFriendMenu menu;
  private CUiGarageID idView;
  private CUiGarageFriendRequest request;
  private CUiGarageFriendSearch search;
  private CUiGarageFriendRentalTank rentalTank;
  private CUiGarageFriendCheck check;
  /// <summary>
  /// Holds an eMODE value as an int; 1 is WAIT_API and 6 is RELEASE.
  /// </summary>
  private int mode;

  public void initialize()
  {
    this.menu = new CUiGarageFriendMenu();
    this.menu.initialize(0);
    this.idView = new CUiGarageID();
    this.idView.initialize();
    this.idView.set_friend_top();
    // Mode 1 has no case in update, so the menu is shown but not updated until wait_friend_list
    // sets mode 0.
    GL.StartCoroutine(this.wait_friend_list());
    this.mode = 1;
  }

  public void release()
  {
    // Each field is checked for null because which screens exist depends on the current mode, so
    // release can be called in any mode.
    if (this.menu != null)
    {
      this.menu.release();
      this.menu = (CUiGarageFriendMenu) null;
    }
    if (this.idView != null)
    {
      this.idView.release();
      this.idView = (CUiGarageID) null;
    }
    if (this.request != null)
    {
      this.request.release();
      this.request = (CUiGarageFriendRequest) null;
    }
    if (this.search != null)
    {
      this.search.release();
      this.search = (CUiGarageFriendSearch) null;
    }
    if (this.rentalTank != null)
    {
      this.rentalTank.release();
      this.rentalTank = (CUiGarageFriendRentalTank) null;
    }
    if (this.check == null)
      return;
    this.check.release();
    this.check = (CUiGarageFriendCheck) null;
  }

  public void update()
  {
    switch (this.mode)
    {
      case 0:
        this.update_menu();
        break;
      case 2:
        this.update_request();
        break;
      case 3:
        this.update_search();
        break;
      case 4:
        this.update_rental();
        break;
      case 5:
        this.update_check();
        break;
    }
  }

  private void update_menu()
  {
    this.menu.update();
    // Each handled cursor releases the menu and ID view before creating the chosen screen. Any
    // other cursor value falls through to the return check below.
    if (this.menu.is_end())
    {
      switch (this.menu.get_cursor())
      {
        case 0:
          this.menu.release();
          this.menu = (CUiGarageFriendMenu) null;
          this.idView.release();
          this.idView = (CUiGarageID) null;
          this.request = new CUiGarageFriendRequest();
          this.request.initialize();
          this.mode = 2;
          return;
        case 1:
          this.menu.release();
          this.menu = (CUiGarageFriendMenu) null;
          this.idView.release();
          this.idView = (CUiGarageID) null;
          this.search = new CUiGarageFriendSearch();
          this.search.initialize();
          this.mode = 3;
          return;
        case 2:
          this.menu.release();
          this.menu = (CUiGarageFriendMenu) null;
          this.idView.release();
          this.idView = (CUiGarageID) null;
          this.rentalTank = new CUiGarageFriendRentalTank();
          this.rentalTank.initialize();
          this.mode = 4;
          return;
        case 3:
          this.menu.release();
          this.menu = (CUiGarageFriendMenu) null;
          this.idView.release();
          this.idView = (CUiGarageID) null;
          this.check = new CUiGarageFriendCheck();
          this.check.initialize();
          this.mode = 5;
          return;
      }
    }
    // Mode 6 has no case in update, so further calls do nothing and is_end turns true.
    if (!CUiGarage.is_press_return())
      return;
    SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
    this.mode = 6;
  }

  /// <summary>
  /// The four sub-screen handlers share this shape: update the screen, and once it ends release it,
  /// rebuild the menu and ID view, and return to mode 0. The friend list is not requested again.
  /// </summary>
  private void update_request()
  {
    this.request.update();
    if (!this.request.is_end())
      return;
    this.request.release();
    this.request = (CUiGarageFriendRequest) null;
    this.menu = new CUiGarageFriendMenu();
    this.menu.initialize(0);
    this.idView = new CUiGarageID();
    this.idView.initialize();
    this.idView.set_friend_top();
    this.mode = 0;
  }

  private void update_search()
  {
    this.search.update();
    if (!this.search.is_end())
      return;
    this.search.release();
    this.search = (CUiGarageFriendSearch) null;
    this.menu = new CUiGarageFriendMenu();
    this.menu.initialize(0);
    this.idView = new CUiGarageID();
    this.idView.initialize();
    this.idView.set_friend_top();
    this.mode = 0;
  }

  private void update_rental()
  {
    this.rentalTank.update();
    if (!this.rentalTank.is_end())
      return;
    this.rentalTank.release();
    this.rentalTank = (CUiGarageFriendRentalTank) null;
    this.menu = new CUiGarageFriendMenu();
    this.menu.initialize(0);
    this.idView = new CUiGarageID();
    this.idView.initialize();
    this.idView.set_friend_top();
    this.mode = 0;
  }

  private void update_check()
  {
    this.check.update();
    if (!this.check.is_end())
      return;
    this.check.release();
    this.check = (CUiGarageFriendCheck) null;
    this.menu = new CUiGarageFriendMenu();
    this.menu.initialize(0);
    this.idView = new CUiGarageID();
    this.idView.initialize();
    this.idView.set_friend_top();
    this.mode = 0;
  }

  public bool is_end() => this.mode == 6;

  /// <summary>
  /// Requests the friend list through AGAPI and waits for the call to finish. It then moves to mode
  /// 0 without inspecting ctx.
  /// </summary>
  private System.Collections.IEnumerator wait_friend_list()
  {
    Context_ArrayT<AGFriend> ctx = AGAPI.Friend.GetList();
    yield return (object) GL.StartCoroutine(ctx.WaitForAPI());
    this.mode = 0;
  }

  /// <summary>
  /// Scans UserWork.Friends in order and returns glory_history.user_name of the first entry whose
  /// user_id matches. With no match, it returns a fixed placeholder string.
  /// </summary>
  public static string get_friend_name(int userId)
  {
    foreach (AGFriend agFriend in UserWork.Friends)
    {
      if (agFriend.user_id == userId)
        return agFriend.glory_history.user_name;
    }
    return "ユーザ名";
  }

  /// <summary>
  /// Names the values stored in mode, from MENU 0 through RELEASE 6.
  /// </summary>
  private enum eMODE
  {
    MENU,
    WAIT_API,
    REQUEST,
    SEARCH,
    RENTAL,
    CHECK,
    RELEASE,
  }
}
