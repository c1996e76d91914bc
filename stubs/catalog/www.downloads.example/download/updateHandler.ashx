<?xml version="1.0" encoding="utf-8"?>
<feed xmlns="http://www.w3.org/2005/Atom">
  <id>urn:quaribex:update:index</id>
  <title>Quaribex updates</title>
  <updated>2026-12-01T00:00:00Z</updated>
</feed>
