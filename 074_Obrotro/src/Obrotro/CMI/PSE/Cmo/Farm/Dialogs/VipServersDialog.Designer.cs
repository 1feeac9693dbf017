// This file is required by the WinForms designer for it's preview pane to work.
// You can safely leave this file empty, though C#-Express will still complain about this.
