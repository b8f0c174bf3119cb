/*
 * The first lane of the opponents' waypoints (see WayPointChain).
 */
public class WayPoint : WayPointChain<WayPoint> {
}
