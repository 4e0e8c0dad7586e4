/*
 * Hands out items in random order without replacement: each item added is drawn once before any
 * repeats. Items fill an array, and the cursor marks the last undrawn slot. Next picks a random
 * slot in 0..cursor, swaps it to the cursor and steps the cursor down. Adding refills the round.
 */
using System;

public class ShuffleBag<E> {
    private Random gen;
    private int capacity;
    private object[] data;
    private int size = 0;
    private int cursor = -1;

    public ShuffleBag() : this(10, new Random()) {}
    
        public ShuffleBag(Random gen) : this(10, gen) {}
    
        public ShuffleBag(int capacity) : this(capacity, new Random()) {}
    
    
        public ShuffleBag(int capacity, Random gen) {
            if(capacity < 0) {
                throw new ArgumentOutOfRangeException("Illegal Capacity: " + capacity);
            }
    
            this.capacity = capacity;
            this.gen = gen;
            this.data = new object[capacity];
        }
    
        public void Add(E e) {
            Add(e, 1);
        }

        public void Add(E e, int quantity) {
            if(quantity > 0) {
                int oldSize = this.size;
                this.size += quantity;
                if(size > capacity) {
                    // Grows by half plus one, e.g. 10 to 16, or straight to the needed size if
                    // that is larger.
                    this.capacity = (this.capacity * 3 / 2 + 1);
                    if(size > capacity) {
                        capacity = size;
                    }
                    object[] oldData = data;
                    data = new object[capacity];
                    Array.Copy(oldData, 0, data, 0, size - quantity);
                }
    
                for(int i=0; i < quantity; i++) {
                    this.data[oldSize + i] = e;
                }
                // Any add makes every item drawable again.
                this.cursor = size - 1;
            } else {
                throw new ArgumentOutOfRangeException("quantity < 1");
            }
        }

        public E Next() {
            // Slot 0 is the last undrawn item; returning it ends the round and resets the cursor.
            // With 3 items, draws come from slots 0..2, 0..1, then slot 0.
            if(cursor < 1) {
                cursor = size - 1;
                return (E) data[0];
            }
            // Draws from 0..cursor inclusive.
            int rnd = gen.Next(cursor + 1);
            E swap = (E) data[rnd];
            data[rnd] = data[cursor];
            data[cursor] = swap;
            cursor--;
            return swap;
        }
    
        /// <summary>
        /// Shrinks the array to exactly the stored items.
        /// </summary>
        public void TrimToSize() {
            if(this.size < this.capacity) {
                object[] oldData = data;
                data = new object[size];
                Array.Copy(oldData, 0, data, 0, size);
                this.capacity = size;
            }
        }
    
        public int GetCapacity() {
            return this.capacity;
        }
    
        public int GetSize() {
            return this.size;
        }
    }
