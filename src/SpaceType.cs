/// <summary>
/// Picks whether TrainGame uses 2D cockpit views, 3D car models, or both.
/// </summary>
public enum SpaceType
{
    space2D,
    space3D,
    space2D_and_space3D
}
