/*
 * Base wizard navigator that keeps a CrumbManager and exposes the current crumb's pane, or null
 * when there is no current crumb; its navigation methods do nothing unless a subclass overrides
 * them.
 */
namespace TalveVo.UI {
  public class WizardNavigator {
    protected CrumbManager Crumbs;

    public WizardPane CurrentPane {
      get {
        Crumb crumb = Crumbs.Current;
        if(crumb == null)
          return null;
        return crumb.Pane;
      }
    }
    protected WizardNavigator() {
      Crumbs = new CrumbManager();
    }

    public virtual void GoBack() {
    }
    public virtual void GoCancel() {
    }
    public virtual void GoDone() {
    }
    public virtual void GoHelp() {
    }
    public virtual void GoNext() {
    }
    public virtual void GoSave() {
    }
  }
}
