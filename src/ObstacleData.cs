/*
 * Stores an obstacle's name, ID, asset bundle name and sprite as Inspector fields with read-only
 * properties, plus an Image to show the sprite on. Copy takes the first four from another
 * ObstacleData but keeps this object's own Image. GetObstacleImage applies the stored sprite again
 * before handing that Image out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObstacleData : MonoBehaviour
{
    [SerializeField]
    private string _obstacleName;
    [SerializeField]
    private NObstacle.OBSTACLE_ID _obstacleID;
    [SerializeField]
    private string _bundleName;
    [SerializeField]
    private Sprite _spriteImage;
    [SerializeField]
    private Image _image;

    public string obstacleName
    {
        get
        {
            return this._obstacleName;
        }
    }

    public NObstacle.OBSTACLE_ID obstacleID
    {
        get
        {
            return this._obstacleID;
        }
    }

    public string bundleName
    {
        get
        {
            return this._bundleName;
        }
    }

    public Sprite spriteImage
    {
        get
        {
            return this._spriteImage;
        }
    }

    public Image image
    {
        get
        {
            return this._image;
        }
    }

    /// <summary>
    /// Shows the copied sprite on the serialized _image.
    /// </summary>
    public void Copy(ObstacleData data)
    {
        this._obstacleName = data.obstacleName;
        this._obstacleID = data.obstacleID;
        this._bundleName = data.bundleName;
        this._spriteImage = data.spriteImage;
        this._image.sprite = this._spriteImage;
    }

    /// <summary>
    /// The sprite is assigned again first, so the returned Image shows this data's sprite even if
    /// something changed it.
    /// </summary>
    public Image GetObstacleImage()
    {
        this._image.sprite = this._spriteImage;
        return this._image;
    }
}
