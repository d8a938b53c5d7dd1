using System;
using System.Windows.Automation;

namespace TerminalWindow
{
    /// <summary>
    /// Finds and closes the browser tab that hosts the terminal window, through UI Automation on the
    /// browser's top-level window.
    /// </summary>
    public class IEAccessible
    {
        /// <summary>The caption of the selected tab of the window, or "" when it has none.</summary>
        public string GetActiveTabCaption(IntPtr hwnd)
        {
            foreach (AutomationElement tab in Tabs(hwnd))
            {
                object pattern;
                if (tab.TryGetCurrentPattern(SelectionItemPattern.Pattern, out pattern) && ((SelectionItemPattern)pattern).Current.IsSelected)
                {
                    return tab.Current.Name;
                }
            }
            return string.Empty;
        }

        /// <summary>Presses the close button of the tab with that caption; false when there is none.</summary>
        public bool IEAccessibleCloseTab(IntPtr hwnd, string caption)
        {
            foreach (AutomationElement tab in Tabs(hwnd))
            {
                if (tab.Current.Name != caption)
                {
                    continue;
                }
                AutomationElement close = tab.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button));
                object pattern;
                if (close != null && close.TryGetCurrentPattern(InvokePattern.Pattern, out pattern))
                {
                    ((InvokePattern)pattern).Invoke();
                    return true;
                }
            }
            return false;
        }

        private static AutomationElementCollection Tabs(IntPtr hwnd)
        {
            return AutomationElement.FromHandle(hwnd).FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.TabItem));
        }
    }
}
