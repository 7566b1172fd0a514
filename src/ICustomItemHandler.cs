/*
 * Contract for filling a given page object, told its page number.
 */
using UnityEngine;


public interface ICustomItemHandler {
    void UpdatePage(GameObject page, int pageNumber);
}
