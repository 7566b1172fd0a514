using UnityEngine;

namespace MeldeFen.Match3.Code.Tutorial {
    /// <summary>
    /// What a lesson shows on the board: the instructor with its text, the finger that plays the
    /// guided move and the mask over the cells it points at. A lesson is started by its caller,
    /// for example new LearnHowToMatch3(controller).StartStep1().
    /// </summary>
    public class TutorialController {
        public InstructorController Instructor;
        public FingerController Finger;
        public Transform Mask;
    }
}
