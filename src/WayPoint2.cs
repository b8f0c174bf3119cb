/*
 * The second lane of the opponents' waypoints (see WayPointChain).
 */
public class WayPoint2 : WayPointChain<WayPoint2> {
}
