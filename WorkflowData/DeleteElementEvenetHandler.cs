/*
 * Declares the delegate signature for delete-element events, taking sender and EventArgs.
 */
using System;

namespace WorkflowData {
    public delegate void DeleteElementEvenetHandler(object sender, EventArgs e);
}
