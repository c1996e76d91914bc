<?xml version="1.0" encoding="utf-8"?>
<feed xmlns="http://www.w3.org/2005/Atom">
  <id>urn:quaribex:update:index</id>
  <title>Quaribex updates</title>
  <updated>2026-12-01T00:00:00Z</updated>
  <entry>
    <id>http://www.updates.example/download/study.xml</id>
    <title>Quaribex Study</title>
    <updated>2026-12-01T00:00:00Z</updated>
    <link href="http://www.updates.example/download/study.xml" />
  </entry>
</feed>
