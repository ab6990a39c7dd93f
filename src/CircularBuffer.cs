/*
 * Stores bytes first in, first out in a fixed ring. Put writes at writePos and Get reads at
 * readPos, and each index wraps through modulo size, so with size 4 a writePos of 3 becomes 0.
 * used counts the stored bytes, which tells full from empty when readPos equals writePos. Put on a
 * full buffer or Get on an empty one throws.
 */
using System;

public class CircularBuffer
{
    private byte[] buffer;
    public int readPos;
    public int writePos;
    public int used; // amount of buffer used;
    public int size; // total size of buffer;

    public CircularBuffer(int size)
    {
        this.size = size;
        buffer = new byte[size];
        readPos = 0;
        writePos = 0;
        used = 0;
    }

    public void Put(byte ch)
    {
        if (IsFull())
            throw new ApplicationException("Buffer is Full.");
        buffer[writePos] = ch;
        writePos++;
        writePos %= size; // important for wrap-around
        used++;
    }

    public byte Get()
    {
        if (IsEmpty())
            throw new ApplicationException("Buffer is Empty.");
        byte ret = buffer[readPos];
        readPos++;
        readPos %= size; // important for wrap-around
        used--;
        return ret;
    }

    public bool IsFull()
    {
        return used == size;
    }

    public bool IsEmpty()
    {
        return used == 0;
    }

    public int Free
    {
        get
        {
            return size - used;
        }
    }
}
