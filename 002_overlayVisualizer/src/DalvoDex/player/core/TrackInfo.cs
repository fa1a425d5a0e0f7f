/*
 * Holds a track's name, source URL and comment-target flag behind plain properties. copy
 * overwrites all three fields from another instance, so two objects can carry the same values
 * without being the same object.
 */
namespace DalvoDex.player.core {
  public class TrackInfo {
    /// <summary>
       /// トラック名
       /// </summary>
       private string trackName;
       /// <summary>
       /// ソースURL
       /// </summary>
       private string sourceURL;

       private bool _commentTarget;

       public string TrackName {
           get {
               return trackName;
           }
           set {
               trackName = value;
           }
       }

       public string SourceURL {
           get {
               return sourceURL;
           }
           set {
               sourceURL = value;
           }
       }

       public bool commentTarget {
           get {
               return _commentTarget;
           }
           set {
               _commentTarget = value;
           }
       }

       /// <summary>
       /// Copies field by field from trackInfo, which must not be null; the strings are shared as
       /// references, and strings are immutable.
       /// </summary>
       public void copy(TrackInfo trackInfo)
       {
           this.trackName = trackInfo.trackName;
           this.sourceURL = trackInfo.sourceURL;
           this._commentTarget = trackInfo._commentTarget;
       }

   }
}
