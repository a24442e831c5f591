/*
 * Lists image layout modes; None is zero and the default.
 */
namespace WorkflowData {
    public enum ImageLayoutEnum {
        None = 0,
        Center,
        Stretch,
        Tile,
        Zoom
    }
}
