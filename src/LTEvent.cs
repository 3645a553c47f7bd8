/*
 * Holds an integer id and an arbitrary object payload, both set by the constructor.
 */
using System;
public class LTEvent {
    public int id;
    public System.Object data;

    public LTEvent(int id, System.Object data) {
        this.id = id;
        this.data = data;
    }
}
