/*
 * Nine values: Specific, then axis or axis-group choices over one axis or both, in either order.
 */
namespace DevExpress.DashboardCommon.Native {
public enum WindowDefinitionMode {
        Specific,
        Axis1,
        Axis2,
        Axis1AndAxis2,
        Axis2AndAxis1,
        GroupsInAxis1,
        GroupsInAxis2,
        GroupsInAxis1AndAxis2,
        GroupsInAxis2AndAxis1
    }
}
