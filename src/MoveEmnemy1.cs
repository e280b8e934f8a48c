/*
 * Walker of the "os" enemies and the turtles: walks, turns on side contacts and stops the same way
 * as the "e2" enemies.
 */
public class MoveEmnemy1 : Emnemy2boxcheck
{
}
